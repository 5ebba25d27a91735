/*
 * Reads two item config values by gid: whether the item can be used, returned as 1 or 0, and its
 * show id.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;

namespace LittleEmpire2.GameLogic.DataSystem.Extension
{
	public static class PBViewItemExtension
	{
	    public static int GetCanUseIndex(this view.PBViewItem item)
	    {
	        return App.Game.ConfigureMgr.GetItemConf(item.gid).canUse ? 1 : 0;
	    }

	    public static int GetShowIndex(this view.PBViewItem item)
	    {
	        return App.Game.ConfigureMgr.GetItemConf(item.gid).showId;
	    }
	}
}
