/*
 * Adds a GetText extension that returns the multilanguage text for an attribute config's name ID.
 */
using config;
using LittleEmpire2.GameLogic.UI;
using LBE;

namespace LittleEmpire2.GameLogic.Conf.Extension
{
	public static class PBAttributeConfExtension
	{
		public static string GetText(this PBAttributeConf conf)
		{
			return MultilanguageMgr.GetMutiText (conf.nameId);
		}
	}


}
