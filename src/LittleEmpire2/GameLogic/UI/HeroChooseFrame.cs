/*
 * Builds a modal list of the carried heroes for the player to pick from, in one of two modes. Each
 * Active call clears the list and re-adds heroes through wrapper calls. Normal mode shows every
 * carried hero sorted by rank, and reset mode first drops heroes at level 0. A pick either sends a
 * fight request for the slot in HeroPos and passes that slot to HeroToBattleFrame, or hands the
 * hero to HeroAltarFrame for reset. Callers set OpenType, and HeroPos in normal mode, before
 * activation, and DeActive puts OpenType back to normal.
 */
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroChooseFrame : GUIFrame
    {
        public static HeroChooseFrame Instance;
        /// <summary>
        /// Static slot index sent with the fight request. It stays -1 until a caller sets it.
        /// </summary>
        public static int HeroPos = -1;

        public static int TypeForNormal = 1;

        public static int TypeForHeroReset = 2;

        public static view.PBViewHero ReplaceHero = null;

        /// <summary>
        /// Read by AddHeros during Active, so it must be set before the frame opens.
        /// </summary>
        public int OpenType = TypeForNormal;

        /// <summary>
        /// Stops a second pick message in normal mode from sending another fight request before the
        /// frame closes. Active clears it again.
        /// </summary>
        bool ChooseHero = false;
        public HeroChooseFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseHeroChoose"), this.HandleCloseHeroChoose);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("HeroToFightMsg"), this.HandleHeroToFightMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseHeroChoose"), this.HandleCloseHeroChoose);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("HeroToFightMsg"), this.HandleHeroToFightMsg);
        }
        public override void Active()
        {
            base.Active();
            Refresh();
            ChooseHero = false;
        }
        public override void DeActive()
        {
            base.DeActive();
            OpenType = TypeForNormal;
        }
        public void Refresh()
        {
            CallWapperFunction("SetTitle");
            CallWapperFunction("SetHeroCount");
            // Old entries must be cleared before AddHeros re-adds them, or each Refresh would
            // duplicate the list.
            CallWapperFunction("ClearHeroChooseObjs");
            AddHeros();
        }

        /// <summary>
        /// Sorts in descending order by quality, then upgrade, then level. For example, with equal
        /// quality, upgrade 1 against upgrade 0 returns -1, so the upgrade 1 hero comes first.
        /// </summary>
        private int DefaultComparator(view.PBViewHero lhs, view.PBViewHero rhs)
        {
            if (lhs.GetQuality() == rhs.GetQuality() &&
                lhs.upgrade == rhs.upgrade &&
                lhs.level == rhs.level)
                return 0;

            if (lhs.GetQuality() > rhs.GetQuality() ||
                (lhs.GetQuality() == rhs.GetQuality() && lhs.upgrade > rhs.upgrade) ||
                (lhs.GetQuality() == rhs.GetQuality() && lhs.upgrade == rhs.upgrade && lhs.level > rhs.level))
                return -1;

            return 1;
        }

        /// <summary>
        /// 是否有满足重置的英雄
        /// </summary>
        public bool HasSatisfyResetHero()
        {
            List<view.PBViewHero> GetHeros = GetAvailHeroList();
            // Uses the same filter as reset mode in AddHeros, so this is true exactly when the
            // reset list would be non-empty.
            GetHeros.RemoveAll(hero => hero.level == 0);
            return GetHeros.Count > 0;
        }

        /// <summary>
        /// Keeps the user's heroes whose ids are in the warrior system's carried set, in the user's
        /// order. It returns a new list, so callers can sort or remove items without touching the
        /// source.
        /// </summary>
        public static List<view.PBViewHero> GetAvailHeroList()
        {
            DataSystem.DataSysUser UserData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            List<view.PBViewHero> viewHeros = new List<view.PBViewHero>();
            DataSystem.DataSysWarrior sysWarrior = (DataSystem.DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR);
            foreach (view.PBViewHero hero in UserData.ViewUser.heroes)
            {
                if (sysWarrior.CarryedHeros.Contains(hero.id))
                {
                    viewHeros.Add(hero);
                }
            }
            return viewHeros;
        }
        void AddHeros()
        {
            List<view.PBViewHero> GetHeros = GetAvailHeroList();
            if (OpenType == TypeForNormal)
            {
                GetHeros.Sort(DefaultComparator);
            }
            else if (OpenType == TypeForHeroReset)
            {
                GetHeros.RemoveAll(hero => hero.level == 0);
                GetHeros.Sort(DefaultComparator);
            }
            
            // If OpenType matches neither mode, the heroes are added in their unsorted order.
            foreach (view.PBViewHero hero in GetHeros)
            {
                CallWapperFunction("AddHeroChooseObjs", hero);
            }
        }
        void HandleCloseHeroChoose(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroChooseFrame);
            App.SoundMgr.Play(Base.Sound.AudioResources.bubble);
        }
        void HandleHeroToFightMsg(GUIMsg msg)
        {


            if (OpenType == TypeForNormal)
            {
                if (!ChooseHero)
                {
                    ChooseHero = true;
                    HeroToFightMsg HeroToFightMsgs = msg as HeroToFightMsg;
                    view.PBViewHero hero = HeroToFightMsgs.Info;
                    // Sends the chosen hero id with the slot, then records the slot so the battle
                    // frame knows which position changed.
                    HttpMsgSender.Http_HeroManagemnet_Sender.SendPBHeroCanFightMessage(hero.id, HeroPos);
                    HeroToBattleFrame.Instance.NewActiveHeroPos = HeroPos;
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroChooseFrame);
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroChooseFrame);
                }
            }
            else if (OpenType == TypeForHeroReset)
            {
                // Reset mode has no ChooseHero guard, so each pick passes its hero to the altar.
                var info = (msg as HeroToFightMsg).Info;
                HeroAltarFrame.Instance.SetHeroForReset(info);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroChooseFrame);
            }

        }
    }
}
