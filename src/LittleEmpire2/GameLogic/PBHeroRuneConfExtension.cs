/*
 * Reads a rune's current quality from the rune data system and uses it to find how much the rune
 * adds to a given ability.
 */
using config;
using LittleEmpire2.GameLogic.DataSystem;
using System;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.GameLogic
{
	public static class PBHeroRuneConfExtension
	{
		public static int GetCurrentQuality(this PBHeroRuneConf rune)
		{
			DataSysRune sys = App.Game.DataSysMgr.GetDataSys (LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_RUNE) as DataSysRune;
			return sys.GetCurrentRuneQuality (rune.gid);
		}

		public static int GetCurrentAddAtt(this PBHeroRuneConf rune,PBAbilityType abilityType)
		{
			if (rune.ability.Contains (abilityType)) {
				DataSysRune sys = App.Game.DataSysMgr.GetDataSys (LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_RUNE) as DataSysRune;
				int quality = sys.GetCurrentRuneQuality (rune.gid);
				// A quality of -1 is read as 0, so the first quality entry's values are used.
				if (quality == -1) {
					quality = 0;
				}
				// rune.ability and each values list are parallel: if ability is [ATK, HP], asking
				// for HP returns values[1] of the chosen quality.
				return rune.qualityConf[quality].values [rune.ability.FindIndex (e => e == abilityType)];
			}
			return 0;
		}
	}
}
