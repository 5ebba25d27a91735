/*
 * Shows one equip from the static viewEquip and lets the player step through the current hero's
 * five equip slots, swap the equip, open gem inlay, or upgrade it. Repeated enhance taps are
 * gathered into one batch. Active records the equip and its starting level.
 * CheckUpgradeBatchMessages then sends a single enhance request carrying the level gained, and
 * clears the batch. It runs before switching equips, before an upgrade request and on DeActive.
 * Other frames hand data in and out through static fields that must be set before the frame they
 * feed is activated.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System.Collections.Generic;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Modal detail frame. The constructor publishes the instance through the static Instance
    /// field, so the last frame built is the one other code reaches.
    /// </summary>
    class EquipInformationFrame : GUIFrame
    {
        /// <summary>
        /// Values stored in OpenModel, which callers set before activating this frame;
        /// EquipmentStorageFrame picks OpenModeShowTipsInfo.
        /// </summary>
        public static int OpenModeDefault = 0;
        public static int OpenModeShowTipsInfo = 1;
        public static int OpenModeOnlyStrength = 2;

        /// <summary>
        /// One-shot flag: Active plays the wrapper effect when it is set and then clears it, so the
        /// effect shows on the next opening only.
        /// </summary>
        public static bool NeedPlayEffect = false;
        /// <summary>
        /// Used by HandleEquipInfo_Upgrade to flush the batch through the live frame.
        /// </summary>
        public static EquipInformationFrame Instance = null;
        public static int OpenModel = OpenModeDefault;

        public List<int> ShowEffectSlots = new List<int>();
        /// <summary>
        /// Equip ids of the hero in slot order weapon, cloth, armet, left decoration, right
        /// decoration. It is static and only appended to, and DeActive is what empties it.
        /// </summary>
        public static List<long> allHeroViewEquips = new List<long>();
        /// <summary>
        /// The equip on display; it must be non-null when Active runs, because Active reads its
        /// level.
        /// </summary>
        public static PBViewEquip viewEquip;

        public static int SlotIndex = 0;
        /// <summary>
        /// Slot chosen for a swap: 1 weapon, 2 armor, 3 helmet, 4 and 5 decorations, 6 has no list.
        /// </summary>
        public static int ChangeEquipIndex;
        /// <summary>
        /// Equip whose enhance taps are being batched; null means no batch is open and a pending
        /// flag is dropped without sending.
        /// </summary>
        public PBViewEquip BatchViewEquip;

        /// <summary>
        /// True while enhance taps are waiting to be sent.
        /// </summary>
        public bool BoolBatchMessage;

        /// <summary>
        /// Equip level when the batch started; the level gained is measured from it.
        /// </summary>
        public int BatchOriginalLv;
        public EquipInformationFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        /// <summary>
        /// Appends the five slot ids and does not clear first. It has to run once per opening,
        /// after DeActive has emptied the list, because ChangeToNextEquip acts only when exactly
        /// five ids are present.
        /// </summary>
        public static void InitAllHeroEquips(PBViewHero viewHero, PBViewEquip  startEquip)
        {
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            allHeroViewEquips.Add(viewHero.weaponId);
            allHeroViewEquips.Add(viewHero.clothId);
            allHeroViewEquips.Add(viewHero.armetId);
            allHeroViewEquips.Add(viewHero.decorationLeftId);
            allHeroViewEquips.Add(viewHero.decorationRightId);
        }
        public void ChangeToNextEquip(bool toLeft)
        {
            // The enhance taps batched for the equip shown are sent before switching, so later
            // taps start a batch of their own on the next equip.
            CheckUpgradeBatchMessages();
            // Without exactly five ids the wrap-around arithmetic below has no fixed ends, so the
            // switch is skipped.
            if (allHeroViewEquips.Count != 5)
                return;
            int curIndex = allHeroViewEquips.FindIndex(p => p == viewEquip.id);

            // Moving right wraps from the last slot to the first, for example index 4 becomes 0.
            // Moving left wraps 0 to 4.
            if (!toLeft)
            {
                if (curIndex == 4)
                    curIndex = 0;
                else
                    curIndex++;
            }
            else
            {
                if (curIndex == 0)
                    curIndex = 4;
                else
                    curIndex--;
            }
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Resolves the slot id to the user's full equip record, so the wrapper redraws from
            // current user data rather than from the hero's id.
            viewEquip = userData.ViewUser.equips.Find(e => e.id == allHeroViewEquips[curIndex]);
            CallWapperFunction("InitUI", viewEquip);
        }

        /// <summary>
        /// Panel messages are matched by the hash of their name. The two gem events go through the
        /// game-wide EventMgr, and UnRegisterHandlers removes the same pairs.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipInfo_Change"), HandleEquipInfo_Change);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipInfo_TakeOff"), HandleEquipInfo_TakeOff);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipInfo_Strength"), HandleEquipInfo_Strength);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipInfo_GemInlay"), HandleEquipInfo_GemInlay);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipInfo_Upgrade"), HandleEquipInfo_Upgrade);
            mgr.RegisterHandler(SysUtil.StringToHash("EquipInfo_InlayAll"), HandleEquipInfo_InlayAll);
            App.Game.EventMgr.RegisterHandler("UserGemCreate", HandleUserGemCreate);
            App.Game.EventMgr.RegisterHandler("UserGemFragmentUpdate", HandleUserGemFragmentUpdate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipInfo_Change"), HandleEquipInfo_Change);
            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipInfo_TakeOff"), HandleEquipInfo_TakeOff);
            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipInfo_Strength"), HandleEquipInfo_Strength);
            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipInfo_GemInlay"), HandleEquipInfo_GemInlay);
            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipInfo_Upgrade"), HandleEquipInfo_Upgrade);
            mgr.UnRegisterHandler(SysUtil.StringToHash("EquipInfo_InlayAll"), HandleEquipInfo_InlayAll);
            App.Game.EventMgr.UnRegisterHandler("UserGemCreate", HandleUserGemCreate);
            App.Game.EventMgr.UnRegisterHandler("UserGemFragmentUpdate", HandleUserGemFragmentUpdate);
        }

        /// <summary>
        /// The event comes from the global manager, so the redraw happens only while this frame is
        /// active.
        /// </summary>
        public void HandleUserGemCreate(Event even)
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipInformationFrame))
            {
                CallWapperFunction("InitUI", viewEquip);
            }

        }
        /// <summary>
        /// Same guarded redraw as HandleUserGemCreate, for gem fragment changes.
        /// </summary>
        public void HandleUserGemFragmentUpdate(Event even)
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipInformationFrame))
            {
                CallWapperFunction("InitUI", viewEquip);
            }
        }

        public override void Active()
        {
            base.Active();
            // Checked before InitUI so the effect is requested ahead of the redraw.
            if (NeedPlayEffect)
            {
                CallWapperFunction("PlayEffect", null);
                NeedPlayEffect = false;
            }

            CallWapperFunction("InitUI", viewEquip);

            // Starts the batch on the shown object itself, so level changes made to viewEquip show
            // in BatchViewEquip.level. For example, opening at level 10 and rising to 13 later
            // reports a gain of 3.
            this.BatchViewEquip = viewEquip;
            this.BatchOriginalLv = viewEquip.level;

        }
        public override void DeActive()
        {
            // Pending enhance taps are sent before the slot list is emptied and the base frame
            // closes.
            CheckUpgradeBatchMessages();
            allHeroViewEquips.Clear();
            base.DeActive();
        }
        /// <summary>
        /// Sends the batch when one is pending and an equip is recorded, and otherwise drops the
        /// flag. In every case it resets the batch fields, so the same taps cannot be sent twice.
        /// </summary>
        public void CheckUpgradeBatchMessages()
        {
            if (BoolBatchMessage)
            {
                if (BatchViewEquip != null)
                {
                    SendEquipEnhanceRequest();
                }
                else
                {
                    BoolBatchMessage = false;
                }
            }
            BatchViewEquip = null;
            BatchOriginalLv = 0;
        }

        /// <summary>
        /// Sends the equip's current level and the number of levels gained since the batch began,
        /// for example level 13 from 10 sends 13 and 3. BatchViewEquip must be non-null.
        /// </summary>
        public void SendEquipEnhanceRequest()
        {
            HttpItemSender.SendEquipEnhanceRequset(BatchViewEquip.id, BatchViewEquip.level, BatchViewEquip.level - BatchOriginalLv);
            BoolBatchMessage = false;
        }

        /// <summary>
        /// Maps slots 1 to 6 to the current hero's weapon, cloth, armet, left and right decoration
        /// and artifact ids. It returns true when item data holds that equip, and false for any
        /// other index.
        /// </summary>
        bool HaveEquip(int index)
        {
            DataSysItem itemData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;

            if (index == 1)
            {
                if (itemData.GetEquip(HeroToBattleFrame.CurHero.weaponId) != null) 
                    return true;
            }
            else if (index == 2)
            {
                if (itemData.GetEquip(HeroToBattleFrame.CurHero.clothId) != null) 
                    return true;
            }
            else if (index == 3)
            {
                if (itemData.GetEquip(HeroToBattleFrame.CurHero.armetId) != null)
                    return true;
            }
            else if (index == 4)
            {
                if (itemData.GetEquip(HeroToBattleFrame.CurHero.decorationLeftId) != null)
                    return true;
            }
            else if(index ==5)
            {
                if (itemData.GetEquip(HeroToBattleFrame.CurHero.decorationRightId) != null)
                    return true;
            }
            else if(index == 6)
            {
                if (itemData.GetEquip(HeroToBattleFrame.CurHero.artifactGid) != null)
                    return true;
            }
            return false;
        }

        //更換裝備
        void HandleEquipInfo_Change(GUIMsg msg)
        {
            // Counts spare equips of the slot's kind and opens EquipChooseFrame only when at least
            // one exists.
            DataSysItem itemData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;

            config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);

            //背包重建
            itemData.ReBuildBagList();
            // Stays 0 for slot 6 and for any unknown index, so those cases always end at the
            // toast.
            int canUseNum = 0;
            if (ChangeEquipIndex == 1)
            {
                canUseNum = GetCanUseEquipNum(viewEquip.id, itemData.GetWeaponList());
            }
            else if (ChangeEquipIndex == 2)
            {
                canUseNum = GetCanUseEquipNum(viewEquip.id, itemData.GetArmorList());
            }
            else if (ChangeEquipIndex == 3)
            {
                canUseNum = GetCanUseEquipNum(viewEquip.id, itemData.GetHelmetList());
            }
            else if (ChangeEquipIndex == 4)
            {
                // The two decoration slots share one list, so the equip worn in the other
                // decoration slot is excluded as well. If the list holds A (left), B (right) and
                // C, swapping the left slot counts only C.
                canUseNum = GetCanUseEquipNum(viewEquip.id, itemData.GetDecorationList(), HeroToBattleFrame.CurHero.decorationRightId);
            }
            else if (ChangeEquipIndex == 5)
            {
                canUseNum = GetCanUseEquipNum(viewEquip.id, itemData.GetDecorationList(), HeroToBattleFrame.CurHero.decorationLeftId);
            }
            else if (ChangeEquipIndex == 6)
            {
            }
            // Zero or fewer candidates shows a toast and keeps this frame open.
            if (canUseNum <= 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_426"), 0.0f);
                return;
            }
            // These statics must be set before EquipChooseFrame is activated, since it reads them.
            // Deactivating this frame afterwards also flushes any enhance batch.
            EquipChooseFrame.IgnoreEquipId = viewEquip.id;
            EquipChooseFrame.CurrnetPosIndex = ChangeEquipIndex;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipChooseFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipInformationFrame, false);
        }

        /// <summary>
        /// Counts list entries whose id matches neither the shown equip nor the other decoration.
        /// An empty list gives 0. With the default of 0 only one id is excluded, unless an entry's
        /// id is itself 0.
        /// </summary>
        public int GetCanUseEquipNum(long equipId, List<UIGameItem>equipList,long anotherDecorationId = 0)
        {
            Logger.Log("equipList.Count: " + equipList.Count + "  " + equipId + "  " + anotherDecorationId);
            int usableCount = 0;
            //equipList去掉当前所要更换装备的同类已经穿戴的装备
            foreach(var item in equipList)
            {
                Logger.Log("item.ViewEquip.id: " + item.ViewEquip.id);
                if (equipId == item.ViewEquip.id || anotherDecorationId == item.ViewEquip.id)
                    continue;
                usableCount++;
            }
            return usableCount;
        }

        void HandleEquipInfo_TakeOff(GUIMsg msg)
        {
           
        }

        //升级
        void HandleEquipInfo_Strength(GUIMsg msg)
        {
            // Hands the shown equip to EquipUpgradeFrame through its static field and its live
            // instance, so EquipUpgradeFrame.Instance must already exist. It does not open that
            // frame.
            EquipUpgradeFrame.viewEquip = viewEquip;
            EquipUpgradeFrame.Instance.ToBeUpgradeEquipId = viewEquip.id;
        }
        //宝石镶嵌
        void HandleEquipInfo_GemInlay(GUIMsg msg)
        {
            // Passes the equip before activating GemInlayFrame, then hides this frame.
            GemInlayFrame.viewEquip = viewEquip;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GemInlayFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipInformationFrame, false);
        }
        //一键镶嵌
        void HandleEquipInfo_InlayAll(GUIMsg msg)
        {

        }
        /// <summary>
        /// Allows an upgrade only when every gem slot the config defines holds a gem.
        /// </summary>
        void HandleEquipInfo_Upgrade(GUIMsg msg)
        {
            config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            bool haveFreeSlot = true;
            // Stops at the first slot with gid 0 or less. For example, gemSlot 3 with slot 2 empty
            // blocks the upgrade. A gemSlot of 0 passes, and the switch has no case for indexes
            // above 5, so those are never checked.
            for (int i = 0;i<equipConf.gemSlot;i++)
            {
                switch(i)
                {
                    case 0:if (viewEquip.slot0Gid <= 0) haveFreeSlot = false;break;
                    case 1:if (viewEquip.slot1Gid <= 0) haveFreeSlot = false;break;
                    case 2:if (viewEquip.slot2Gid <= 0) haveFreeSlot = false; break;
                    case 3:if (viewEquip.slot3Gid <= 0) haveFreeSlot = false; break;
                    case 4:if (viewEquip.slot4Gid <= 0) haveFreeSlot = false; break;
                    case 5:if (viewEquip.slot5Gid <= 0) haveFreeSlot = false; break;
                }
                if (!haveFreeSlot) break;
            }
            if (haveFreeSlot)
            {
                // Flushes pending enhance levels before the upgrade request goes out, so both are
                // sent in that order.
                Instance.CheckUpgradeBatchMessages();
                HttpItemSender.SendEquipUpgradeMessageRequset(viewEquip.id);

                // Records the equip's gid and level from before the upgrade for
                // EquipEvolveConfirmFrame to read.
                EquipEvolveConfirmFrame.UpgradeEquipGid = viewEquip.gid;
                EquipEvolveConfirmFrame.UpgradeEquipLevel = viewEquip.level;
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1045"), 0.0f);
            }
        }
    }
}
