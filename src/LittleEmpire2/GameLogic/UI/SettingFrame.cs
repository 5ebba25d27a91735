/*
 * Runs the settings panel. Each GUI message handler changes one field of the user data system
 * (music, sound, send, low FPS) or the render quality, applies it where needed to the sound
 * manager, NGUI volume or FPS manager, and calls Change. Change sets a dirty flag, plays a click
 * and, by default, has the wrapper redraw through SetSettingInfo. Active clears the flag after
 * drawing, and DeActive saves local settings only when the flag is set, so the write happens once
 * per visit rather than once per click. Quality changes are queued as a delayed event guarded by
 * the swiching flag.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Sound;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.GameEvent;
    using LittleEmpire2.GameLogic.GameState;

    internal class SettingFrame : GUIFrame
    {
        /// <summary>
        /// Dirty flag: set by Change, and cleared by Active and after the save in DeActive.
        /// </summary>
        private bool changed = false;
        public static SettingFrame Instance = null;
        /// <summary>
        /// True while a quality switch is queued. SetQuality ignores further requests while it is
        /// set.
        /// </summary>
        private bool swiching = false;

        public SettingFrame(int id) : base(id)
        {
            Instance = this;
            base.isModal = true;
        }

        public override void Active()
        {
            base.Active();
            base.CallWapperFunction("SetSettingInfo", null);
            // Cleared after the redraw, so opening and closing the panel without edits skips the
            // save in DeActive.
            this.changed = false;
        }

        /// <summary>
        /// Pass false when the caller has already updated the view, as SetQuality does with its own
        /// SetQuality wrapper call.
        /// </summary>
        private void Change(bool refreshUI = true)
        {
            this.changed = true;
            App.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
            if (refreshUI)
            {
                base.CallWapperFunction("SetSettingInfo", null);
            }
        }

        public override void DeActive()
        {
            // The base frame is deactivated first. The save then runs only if some handler called
            // Change during this visit.
            base.DeActive();
            if (this.changed)
            {
                DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                dataSys.SaveLocalSetting();
                this.changed = false;
            }
        }

        private void HandleCloseSettingMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SettingFrame, false);
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }

        private void HandleGameCenterMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SettingFrame, false);
            LoginState.Channel_ShowChannelCenterView();
        }

        private void HandleHighQuaMsg(GUIMsg msg)
        {
            this.SetQuality(2);
        }

        private void HandleLowFpsOpenMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Toggles rather than sets, so the one message switches between power-saving and high
            // FPS. For example, LowFps false becomes true and SetPowerSavingFps runs.
            dataSys.LowFps = !dataSys.LowFps;
            if (dataSys.LowFps)
            {
                GameFpsManager.Instance.SetPowerSavingFps();
            }
            else
            {
                GameFpsManager.Instance.SetHighFps();
            }
            this.Change(true);
        }

        private void HandleLowQuaMsg(GUIMsg msg)
        {
            this.SetQuality(2);
        }

        private void HandleMidQuaMsg(GUIMsg msg)
        {
            this.SetQuality(2);
        }

        private void HandleMusicCloseMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            dataSys.Music = false;
            this.SetMusic(false);
            this.Change(true);
        }

        private void HandleMusicOpenMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Also a toggle: MusicOpenMsg flips the stored value, while MusicCloseMsg always
            // forces false.
            dataSys.Music = !dataSys.Music;
            this.SetMusic(dataSys.Music);
            this.Change(true);
        }

        private void HandleSendCloseMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Only the stored flag changes here; nothing else is applied before Change.
            dataSys.Send = false;
            this.Change(true);
        }

        private void HandleSendOpenMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            dataSys.Send = true;
            this.Change(true);
        }

        private void HandleSoundCloseMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            dataSys.Sound = false;
            this.SetSound(false);
            this.Change(true);
        }

        private void HandleSoundOpenMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Same toggle pattern as music. SetSound then applies the new value to the sound
            // manager and the NGUI volume.
            dataSys.Sound = !dataSys.Sound;
            this.SetSound(dataSys.Sound);
            this.Change(true);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Each name must match the one used in UnRegisterHandlers, since both sides derive the
            // key from the same string through SysUtil.StringToHash.
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSettingMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseSettingMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("MusicOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleMusicOpenMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("MusicCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleMusicCloseMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("SoundOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSoundOpenMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("SoundCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSoundCloseMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("SendOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSendOpenMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("SendCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSendCloseMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("GameCenterMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleGameCenterMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("LowFpsOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleLowFpsOpenMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("HighQuaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleHighQuaMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("MidQuaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleMidQuaMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("LowQuaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleLowQuaMsg));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSettingMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseSettingMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("MusicOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleMusicOpenMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("MusicCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleMusicCloseMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoundOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSoundOpenMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoundCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSoundCloseMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("SendOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSendOpenMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("SendCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleSendCloseMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("GameCenterMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleGameCenterMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("LowFpsOpenMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleLowFpsOpenMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("HighQuaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleHighQuaMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("MidQuaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleMidQuaMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("LowQuaMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleLowQuaMsg));
        }

        private void SetMusic(bool open)
        {
            // Only flips the sound manager's music switch. The stored user setting is written by
            // the calling handler.
            App.SoundMgr.MusicEnable = open;
        }

        private void SetQuality(int quality)
        {
            // A request arriving while a switch is pending is dropped without feedback.
            if (!this.swiching)
            {
                // A level above Main.MaxQuality only shows a toast. For example, with MaxQuality 1
                // a request for 2 is refused and nothing is queued.
                if (Main.MaxQuality < quality)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1354"), 0f);
                }
                else
                {
                    this.swiching = true;
                    // The event manager runs this after a delay of 0.2. When SetQualityLevel
                    // accepts the level, the callback clears swiching and forces a switch to
                    // ST_BUILDING with a normal BuildingStateParam.
                    AutoRunEvent evt = new AutoRunEvent(() => {
                        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                        if (user.SetQualityLevel(quality))
                        {
                            this.swiching = false;
                            BuildingStateParam param = new BuildingStateParam(EBattle3DType.eNormal, false, 0);
                            App.Game.GameStateMgr.ForceSwitch(GameStateID.ST_BUILDING, param);
                        }
                    }) {
                        delay = 0.2f
                    };
                    App.Game.EventMgr.SendEvent(evt);
                    // The view and the dirty flag are updated at once, before the delayed event
                    // runs. Change(false) skips the full SetSettingInfo redraw.
                    base.CallWapperFunction("SetQuality", quality);
                    this.Change(false);
                }
            }
        }

        private void SetSound(bool open)
        {
            App.SoundMgr.SoundEnable = open;
            if (open)
            {
                // Turning sound on also sets NGUI's global sound volume to full, and turning it
                // off sets it to zero, so UI sounds follow the same switch.
                NGUITools.soundVolume = 1f;
            }
            else
            {
                NGUITools.soundVolume = 0f;
            }
        }
    }
}
