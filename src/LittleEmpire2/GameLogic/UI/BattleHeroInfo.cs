/*
 * Holds the display state of one hero slot: the hero shown and flags for selection, emptiness,
 * locking behind a user level and indicator use. New slots start empty and locked, with position
 * -1.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;

using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public class BattleHeroInfo
    {
        public view.PBViewHero Hero = null;
        public bool IsSelected = false;
        public bool IsEmpty = true;
        public bool IsLocked = true;
        public int NeedUserLevel;
        public bool IsIndicator = false;

        public bool IsGroup = true;
        public int HeroPos = -1;
    }
}
