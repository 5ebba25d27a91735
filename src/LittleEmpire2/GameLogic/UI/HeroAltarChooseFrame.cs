/*
 * Drives a modal chooser opened over HeroAltarFrame for picking altar items. On activation it
 * snapshots HeroAltarFrame's position-to-item and position-to-count dictionaries, then has the
 * wrapper build its UI. Selections made while it is open change HeroAltarFrame directly.
 * Cancelling hands the snapshot back so the earlier selection is restored, while confirming keeps
 * the edits and has HeroAltarFrame refresh its wrapper.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using System.Collections.Generic;
using LBE;
using LittleEmpire2.Base.Sound;
using ProtoBuf;
using config;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    public class HeroAltarChooseFrame : GUIFrame
    {
        public static HeroAltarChooseFrame Instance = null;

        /// <summary>
        /// Snapshot of HeroAltarFrame's selection taken in Active, keyed by altar position.
        /// </summary>
        private Dictionary<int, IExtensible> oriDicPosItem = new Dictionary<int, IExtensible>();
		private Dictionary<int, int> oriDicPosNumber = new Dictionary<int, int>();

        public HeroAltarChooseFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        /// <summary>
        /// Builds new dictionaries holding the same keys and item references. Adds and removes made
        /// on HeroAltarFrame's dictionaries while the chooser is open therefore do not reach the
        /// snapshot, though the item objects themselves are shared.
        /// </summary>
        public void DeepClone()
        {
            oriDicPosItem = new Dictionary<int, IExtensible>();
            oriDicPosNumber = new Dictionary<int, int>();
			foreach (KeyValuePair<int, IExtensible> kv in HeroAltarFrame.Instance.DicPosAndItem)
			{
				oriDicPosItem.Add(kv.Key, kv.Value);
			}
			foreach (KeyValuePair<int, int> kv in HeroAltarFrame.Instance.DicPosAndNumber)
			{
				oriDicPosNumber.Add(kv.Key, kv.Value);
			}
        }

        public override void Active()
        {
            base.Active();
            // The snapshot is taken before InitFrame, so it records the selection as it was when
            // the chooser opened.
            DeepClone();
            CallWapperFunction("InitFrame", null);
        }

        public void ShowFrame()
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarChooseFrame);
        }

        public void CloseHeroAltarFrame(GUIMsg msg)
        {
			// Passing false with the snapshot makes HeroAltarFrame replace its dictionaries with
			// these, which undoes the choices made here.
			HeroAltarFrame.Instance.RefreshSacrificeChanged(false, oriDicPosItem, oriDicPosNumber);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroAltarChooseFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        public void ConfirmHeroAltarFrame(GUIMsg msg)
        {
			HeroAltarFrame.Instance.RefreshSacrificeChanged(true);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroAltarChooseFrame, false);
        }

        public void SetSelectedNumber()
        {
            CallWapperFunction("SetSelectedNumber", null);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroChooseAltarFrame"), CloseHeroAltarFrame);
            mgr.RegisterHandler(SysUtil.StringToHash("ConfirmHeroChooseAltar"), ConfirmHeroAltarFrame);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroChooseAltarFrame"), CloseHeroAltarFrame);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ConfirmHeroChooseAltar"), ConfirmHeroAltarFrame);
        }
    }
}
