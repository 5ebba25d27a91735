/*
 * Runs the modal hero altar, which sacrifices chosen heroes and soul fragments and can reset one
 * hero for mojo. The sacrifice selection lives in DicPosAndItem and DicPosAndNumber, two
 * dictionaries sharing position keys; SetNumberChange edits them, and HeroAltarChooseFrame
 * snapshots and may restore them. A sacrifice click turns the selection into a hero-id list and a
 * soul gid-to-count map, asks for confirmation if any entry has quality 4 or more, then sends the
 * request. The success callbacks clear the selection or show rewards.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using view;
using System.Collections.Generic;
using LBE;
using LittleEmpire2.Base.Sound;
using System;
using ProtoBuf;
using config;
using System.Linq;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    public class HeroAltarFrame : GUIFrame
    {
        public static HeroAltarFrame Instance;
        /// <summary>
        /// Hero chosen for reset through SetHeroForReset. Null means none is set, and
        /// OnClickHeroReset clears it once its request is sent.
        /// </summary>
        public PBViewHero ResetPbHero = null;

        /// <summary>
        /// DicPosAndNumber holds how many of the item under the same key are placed. Every method
        /// here adds, removes or replaces the two dictionaries together, which keeps their keys in
        /// step.
        /// </summary>
        public Dictionary<int, IExtensible> DicPosAndItem = new Dictionary<int, IExtensible>();
        public Dictionary<int, int> DicPosAndNumber = new Dictionary<int, int>();

        /// <summary>
        /// Request payload built by OnClickHeroSacrifice. It is kept in fields so the confirmation
        /// dialog's callback can send it later.
        /// </summary>
        private List<long> msgHeroList;
        private Dictionary<int, int> msgSoulDic;


        public HeroAltarFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        // 祭坛最大位
        public static int MaxUIPosition = 6;
        public static int MaxSetSoulCount = 10000;

        /// <summary>
        /// Each opening starts clean, with no reset hero and an empty selection.
        /// RefreshSacrificeChanged(true) then runs against that empty state.
        /// </summary>
        public override void Active()
        {
            base.Active();
            ResetPbHero = null;
            CallWapperFunction("ClearResetHero", null);
            DicPosAndItem = new Dictionary<int, IExtensible>();
            DicPosAndNumber = new Dictionary<int, int>();
            RefreshSacrificeChanged(true);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroAltarFrame"), CloseHeroAltar);
			mgr.RegisterHandler(SysUtil.StringToHash("MysteryShopClickMsg"), OnClickMysteryShop);
            mgr.RegisterHandler(SysUtil.StringToHash("AutoSelectMsg"), OnClickAutoSelectAltar);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroSacrificeMsg"), OnClickHeroSacrifice);
			mgr.RegisterHandler(SysUtil.StringToHash("AltarDescriptionMsg"), OnAltarDescription);
			mgr.RegisterHandler(SysUtil.StringToHash("AltarResetDescriptionMsg"), OnResetDescription);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroResetMsg"), OnClickHeroReset);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroAltarFrame"), CloseHeroAltar);
			mgr.UnRegisterHandler(SysUtil.StringToHash("MysteryShopClickMsg"), OnClickMysteryShop);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AutoSelectMsg"), OnClickAutoSelectAltar);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroSacrificeMsg"), OnClickHeroSacrifice);
			mgr.UnRegisterHandler(SysUtil.StringToHash("AltarDescriptionMsg"), OnAltarDescription);
			mgr.UnRegisterHandler(SysUtil.StringToHash("AltarResetDescriptionMsg"), OnResetDescription);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroResetMsg"), OnClickHeroReset);
        }

        /// <summary>
        /// ResetPbHero must be set, since its gid is read. The returned cost is the global
        /// heroResetMojo value, the same for every hero.
        /// </summary>
        public int GetResetCost()
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(ResetPbHero.gid);
            int cost = App.Game.ConfigureMgr.Cfg.globalConf.heroResetMojo;
            return cost;
        }

        public void SetTab2()
        {
            CallWapperFunction("Tab2Show", null);
        }

        public List<PBViewSoulFragment> GetAltarSoulList()
        {
            DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            Dictionary<int, PBViewSoulFragment> souldic = dataSys.GetSoulDic();

            return souldic.Values.ToList();
        }

        /// <summary>
        /// Only heroes with upgrade, level and heroState all zero are offered; the rest are left
        /// out.
        /// </summary>
        public List<PBViewHero> GetAltarHeroList()
        {
            List<PBViewHero> result = new List<PBViewHero>();

            DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            Dictionary<long, PBViewHero> herodic = dataSys.GetHeroDic();
            foreach (PBViewHero hero in herodic.Values)
            {
                if (hero.upgrade == 0 && hero.level == 0 && hero.heroState == 0)
                {
                    result.Add(hero);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the slot holding this exact item by reference, or -1 if none. A count of zero
        /// removes that slot; removing key -1 for an absent item changes nothing. A new item takes
        /// the lowest free key counting up from 0: with keys 0, 1 and 3 taken, the loop finds 0 and
        /// 1 used and stores the item at 2. An item already placed just gets its count replaced.
        /// </summary>
        public void SetNumberChange(IExtensible item, int count)
        {
            int key = -1;
            foreach (KeyValuePair<int, IExtensible> kv in DicPosAndItem)
            {
                if (kv.Value == item)
                {
                    key = kv.Key;
                    break;
                }
            }
            if (count == 0)
            {
                DicPosAndItem.Remove(key);
                DicPosAndNumber.Remove(key);
            }
            else if (key == -1)
            {
                while (DicPosAndItem.ContainsKey(++key)) ;
                DicPosAndItem.Add(key, item);
                DicPosAndNumber.Add(key, count);
            }
            else
            {
                DicPosAndNumber[key] = count;
            }
        }

        public bool ContainsItem(IExtensible item)
        {
            return DicPosAndItem.ContainsValue(item);
        }

        public int GetAlreadyCount()
        {
            return DicPosAndItem.Count;
        }

        /// <summary>
        /// Returns the count in the first slot holding a soul with this gid, or 0 when none is
        /// placed.
        /// </summary>
        public int GetSoulNumber(int gid)
        {
            foreach (KeyValuePair<int, IExtensible> kv in DicPosAndItem)
            {
                PBViewSoulFragment soul = kv.Value as PBViewSoulFragment;
                if (soul != null && soul.gid == gid)
                {
                    return DicPosAndNumber[kv.Key];
                }
            }
            return 0;
        }

        public void ShowSacrificeReward()
        {
        }

        public void HeroSacrificeSuccess()
        {
            CallWapperFunction("PlayFengXianEffect", null);
            ShowSacrificeReward();
            DicPosAndItem = new Dictionary<int, IExtensible>();
			DicPosAndNumber = new Dictionary<int, int>();
            RefreshSacrificeChanged(true);
        }

        /// <summary>
        /// Rewards and ViewType are set before Active, so the reward frame has them when it opens.
        /// </summary>
        public void HeroResetSuccess(List<PBViewReward> rewardList)
        {
            CallWapperFunction("ClearResetHero", null);
            ReceiveRewardFrame awardsFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
            awardsFrame.Rewards = rewardList;
            awardsFrame.ViewType = 2;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
        }

		private void OnResetDescription(GUIMsg msg)
		{
			// The localized text holds literal backslash-n pairs, which are turned into real line
			// breaks before display.
			string desc = MultilanguageMgr.GetMutiText("text_714").Replace("\\n", "\n");
			DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
		}

		private void OnAltarDescription(GUIMsg msg)
		{
			string desc = MultilanguageMgr.GetMutiText("text_717").Replace("\\n", "\n");
			DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
		}

        /// <summary>
        /// A hero whose warrior config quality is 4 or more, or such a soul, ends the scan and
        /// forces a confirmation dialog. Otherwise the request goes straight out through
        /// SendSacrificeMsg(true).
        /// </summary>
        private void CheckQuality()
        {
            bool noHigh = true;
            DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            foreach (long heroId in msgHeroList)
            {
                view.PBViewHero hero = dataSys.GetHero(heroId);
                config.PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
                if (heroConf.quality >= 4)
                {
                    noHigh = false;
                    break;
                }
            }
            foreach (int soulGid in msgSoulDic.Keys)
            {
                view.PBViewSoulFragment soul = dataSys.GetSoul(soulGid);
                config.PBSoulFragmentConf soulConf = App.Game.ConfigureMgr.GetSoulConf(soul.gid);
                if (soulConf.quality >= 4)
                {
                    noHigh = false;
                    break;
                }
            }
            if (noHigh)
            {
                SendSacrificeMsg(true);
                return;
            }
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
            CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_433");
            // SendSacrificeMsg is attached to the dialog's confirm event. It sends only when
            // passed true, using the payload built at click time.
            CommonDialogFrame.Instance.OnDialogConfirm += SendSacrificeMsg;
            CommonDialogFrame.Instance.NormalShow = true;
        }

        private void SendSacrificeMsg(bool confirm)
        {
            if (confirm)
            {
                Http_HeroManagemnet_Sender.SendHeroSacrificeRequest(msgHeroList, msgSoulDic);
            }
        }

        /// <summary>
        /// The payload fields are replaced on every click, so nothing from an earlier attempt is
        /// sent. An empty selection shows the text_429 toast and stops. Heroes go in by id, and
        /// souls by gid with their placed count. A soul gid may appear in only one slot, since Add
        /// rejects a repeated key. Entries of any other type are skipped.
        /// </summary>
        private void OnClickHeroSacrifice(GUIMsg msg)
        {
            msgHeroList = new List<long>();
            msgSoulDic = new Dictionary<int, int>();
            if (DicPosAndItem.Count == 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_429"), 0f);
                return;
            }
            foreach (KeyValuePair<int, IExtensible> kv in DicPosAndItem)
            {
                if (kv.Value is PBViewHero)
                {
                    PBViewHero pb = kv.Value as PBViewHero;
                    msgHeroList.Add(pb.id);
                }
                else if (kv.Value is PBViewSoulFragment)
                {
                    PBViewSoulFragment pb = kv.Value as PBViewSoulFragment;
                    msgSoulDic.Add(pb.gid, DicPosAndNumber[kv.Key]);
                }
            }
            CheckQuality();
        }

        private void OnClickHeroReset(GUIMsg msg)
        {
            if (ResetPbHero != null)
            {
                int cost = GetResetCost();
                DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                // With too little mojo the text_431 message is shown and nothing is sent.
                // ResetPbHero stays set, so the player can try again.
                if (dataUser.ViewUser.mojo < cost)
                {
                    UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_431"));
                    return;
                }
                CallWapperFunction("PlayEffect", null);
                Http_HeroManagemnet_Sender.SendHeroResetRequest(ResetPbHero.id);
                // Cleared once the request is sent, so a further click before a new hero is chosen
                // shows the text_867 toast instead of sending again.
                ResetPbHero = null;
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_867"), 0f);
            }
        }

        private void OnClickMysteryShop(GUIMsg msg)
        {
            // Closing first also plays the close sound; after that the wrapper is asked to show
            // the mystery shop.
            CloseHeroAltar(null);
            CallWapperFunction("ShowMysteryShop", null);
        }

		private void OnClickAutoSelectAltar(GUIMsg msg)
		{
			CallWapperFunction("AutoSelectAltar", null);
		}

        public void SetHeroForReset(PBViewHero hero)
        {
            ResetPbHero = hero;
            CallWapperFunction("SetResetHero", hero);
        }

        /// <summary>
        /// With changed true, the wrapper's ManualSelectedAltar runs and the dictionaries are kept.
        /// With false, the given dictionaries replace the current ones, which is how
        /// HeroAltarChooseFrame undoes a cancelled choice. If either of them is null, nothing
        /// changes.
        /// </summary>
        public void RefreshSacrificeChanged(bool changed, Dictionary<int, IExtensible> oriPosItem = null, Dictionary<int, int> oriPosNumber = null)
        {
            if (changed)
            {
                HeroAltarFrameWrapper wrapper = root.GetComponent<HeroAltarFrameWrapper>();
                wrapper.ManualSelectedAltar();
            }
            else
            {
                if(oriPosItem != null && oriPosNumber != null)
                {
                    DicPosAndItem = oriPosItem;
                    DicPosAndNumber = oriPosNumber;
                }
            }
        }

        private void CloseHeroAltar(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroAltarFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }
    }
}
