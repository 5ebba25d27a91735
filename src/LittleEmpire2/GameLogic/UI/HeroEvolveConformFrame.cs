/*
 * Modal confirmation popup for a hero promotion. On activation it has its wrapper fill in the hero
 * info UI and plays the level-up sound. The confirm message and the close message both only
 * deactivate this frame, so confirming sends nothing from here. The static HeroID is not read
 * anywhere in this class.
 */
namespace LittleEmpire2.GameLogic.UI
{
	class HeroEvolveConformFrame : GUIFrame
	{
        public static long HeroID;

        public static HeroEvolveConformFrame Instance = null;
        public HeroEvolveConformFrame(int id) : base(id)
		{
			Instance = this;
			isModal = true;
		}
		
		internal override void RegisterHandlers(GUIMsgMgr mgr)
		{
			base.RegisterHandlers(mgr);
			mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("PromoteHeroConform"), this.HandlePromoteHeroConform);
			mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("ClosePromoteHeroConform"), this.HandleClosePromoteHeroConform);
		}
		
		internal override void UnRegisterHandlers(GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers(mgr);
			mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("PromoteHeroConform"), this.HandlePromoteHeroConform);
			mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("ClosePromoteHeroConform"), this.HandleClosePromoteHeroConform);
		}
		
		public override void Active()
		{
			base.Active();
            // The wrapper builds the hero display each time the frame opens, before the sound
            // plays.
            CallWapperFunction("InitHeroInfoUI");
            App.SoundMgr.Play(Base.Sound.AudioResources.levelup);
		}
        private void HandlePromoteHeroConform(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroEvolveConformFrame);
        }

        void HandleClosePromoteHeroConform(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroEvolveConformFrame);
        }
	}
}
