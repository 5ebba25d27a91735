/*
 * Shows a modal panel with a hero's detailed attributes without blurring the scene behind it.
 * Callers fill the public fields, then activate the frame. Active pushes the stored values to the
 * wrapper with one call each, so values changed after activation do not show until the next
 * opening.
 */
using LittleEmpire2.Base.Util;
using view;
using LBE;
using LittleEmpire2.Base.Sound;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroAttrDetailFrame : GUIFrame
    {
        /// <summary>
        /// The fields from here down are filled in by whoever opens the frame, before activation.
        /// </summary>
        public Ability[] Abi;
        public float AtkRange;
        public float Shoot;
        public float Miss;
        public float Critical;
        public float Tenacity;
        public string HeroDesc;
        public int HeroGid;
        public int Star;

        public HeroAttrDetailFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;

            needBlurScene = false;	// 不需要模糊下层界面
        }

        public static HeroAttrDetailFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroDetailAttrMsg"), HandleCloseHeroDetailAttrMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroDetailAttrMsg"), HandleCloseHeroDetailAttrMsg);
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction("SetAttrDetailValue", Abi);
            CallWapperFunction("SetAttackRange", AtkRange);
            CallWapperFunction("SetShoot", Shoot);
            CallWapperFunction("SetMiss", Miss);
            CallWapperFunction("SetCritical", Critical);
            CallWapperFunction("SetTenacity", Tenacity);
            CallWapperFunction("SetHeroDesc", HeroDesc);
        }

        /// <summary>
        /// Closing deactivates the frame by its GameFrameID. The fields keep their values until the
        /// next opener overwrites them.
        /// </summary>
        private void HandleCloseHeroDetailAttrMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroAttrDetailFrame, false);
        }
    }
}
