/*
 * Handles server responses for hero actions, from viewing another player's army to recruiting,
 * promoting, resetting, evolving, equipping and upgrading heroes. Each handler takes its typed
 * payload off the shared base message and changes nothing in game state unless the common response
 * reports success. Successful handlers update the shared warrior and rune data stores and fill
 * singleton frames such as the lottery frame before opening or refreshing them. They also advance
 * the newbie guide when its arrow targets the control that started the action. Both recruit
 * handlers clear the sender's IsSendingRecruitMessage flag before the success check, so it is
 * reset on failure too.
 */
using System;
using System.Collections.Generic;
using rpc;
using LittleEmpire2.GameLogic.UI;
using LBE.Data;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Camera;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    internal class Http_HeroManagemnet_Handle
    {
        /// <summary>
        /// The class keeps no state; every handler is static and works only through the message,
        /// the App.Game managers and frame singletons.
        /// </summary>
        public Http_HeroManagemnet_Handle()
        {

        }

        /// <summary>
        /// Loads another player's army layout into the hero-to-battle frame and opens it in the
        /// mode for viewing others' heroes; a success flag with a null response does nothing.
        /// </summary>
        public static void HandleVisitArmyLayeroutResponse(PBBaseMessage msg)
        {
            PBVisitArmyLayoutMessage visitMsg = msg.visitArmyLayout;
            if (visitMsg.commonResponse.success && visitMsg.response!=null)
            {
                {
                    // Data is loaded before ViewOthersHeros is set and the frame activated, so the
                    // frame already holds the other player's heroes when it opens.
                    LittleEmpire2.GameLogic.UI.HeroToBattleFrame.Instance.InitOtherDatasWithArmyData(visitMsg.response.armyData,visitMsg.response.version,visitMsg.response.powerList);
                    HeroToBattleFrame.Instance.ViewOthersHeros = true;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroToBattleFrame);
                }
            }
        }

        /// <summary>
        /// Same flow as the layout handler, fed from the army-detail payload: the version comes
        /// from playbackVersion and the power list from heroPower.
        /// </summary>
        public static void HandleVisitArmyDetailResponse(PBBaseMessage msg)
        {
            PBVisitArmyDetailMessage visitMsg = msg.visitArmyDetail;
            if (visitMsg.commonResponse.success && visitMsg.response!=null)
            {
                LittleEmpire2.GameLogic.UI.HeroToBattleFrame.Instance.InitOtherDatasWithArmyData(visitMsg.response.heroData,visitMsg.response.playbackVersion,visitMsg.response.heroPower);
                HeroToBattleFrame.Instance.ViewOthersHeros = true;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroToBattleFrame);
            }
        }

        /// <summary>
        /// Returns the value of the last entry in Abi whose type equals Type, cut toward zero to an
        /// int, or 0 when none match. Example: two matching entries with values 3.7 and 5.2 give 5,
        /// because the loop keeps overwriting value and the cast drops the fraction.
        /// </summary>
        static int GetValue(LBE.AbilityType Type, LBE.Ability[] Abi)
        {
            float value = 0;
            for (int i = 0; i < Abi.Length; i++)
            {
                if (Type == Abi[i].type)
                {
                    value = Abi[i].value;
                }
            }
            return (int)value;
        }

        /// <summary>
        /// Handles a normal recruit result: syncs heroes and soul fragments from the city snapshot,
        /// stores the rewards for the lottery frame, marks recruited heroes as new in the rune
        /// data, then shows the lottery frame and refreshes its resource counts.
        /// </summary>
        public static void HandleHeroRecuritResponse(PBBaseMessage msg)
        {
            // Cleared before the success check, so a failed recruit also releases the sender's
            // busy flag.
            HttpMsgSender.Http_HeroManagemnet_Sender.IsSendingRecruitMessage = false;
            PBRecruitHeroMessage recruitMsg = msg.recruitHero;
            if (recruitMsg.commonResponse.success)
            {
                DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

                // The city snapshot is optional, and heroes and souls are only replaced when their
                // has-flags say the fields were sent; otherwise the stored lists are not touched
                // here.
                if (recruitMsg.commonResponse.city != null)
                {
                    if(recruitMsg.commonResponse.city.hasHeroes)
                    {
                        dataWarrior.UpdateHeros(recruitMsg.commonResponse.city.heroes);
                    }
                    if(recruitMsg.commonResponse.city.hasSoulFragments)
                    {
                        dataWarrior.UpdateSouls(recruitMsg.commonResponse.city.soulFragments);
                    }
                    // Two separate ifs rather than else-if: if the first NextStep leaves the arrow
                    // on the Root/2 target, the second check also passes and the guide advances
                    // two steps in one response.
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="NormalRoot/Root/1")
                    {
                        App.Game.NewbieGuideMgr.NextStep();
                    }
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="NormalRoot/Root/2")
                    {
                        App.Game.NewbieGuideMgr.NextStep();
                    }   
                }
                // The list is replaced, not appended to, so the lottery frame shows only this
                // recruit's rewards.
                BistroLotteryFrame.Instance.rewards.Clear();
                BistroLotteryFrame.Instance.rewards.AddRange(recruitMsg.response.rewards);
                // buyReward is optional; when it is absent, BuyItemGid and BuyItemCount keep
                // whatever values they had before.
                if (recruitMsg.response.buyReward != null)
                {
                    BistroLotteryFrame.Instance.BuyItemGid = recruitMsg.response.buyReward.type;
                    BistroLotteryFrame.Instance.BuyItemCount = recruitMsg.response.buyReward.count;
                }
                DataSysRune data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
                foreach(var reward in recruitMsg.response.rewards)
                {
                    // Rewards can be any item type; only those whose type id passes IsHero are
                    // pushed to the rune data as new heroes.
                    if(((GlobalType)(reward.type)).IsHero())
                    {
                        data.PushNewHero(reward.type);
                    }
                }
                // The hero list is closed first; then the lottery frame is either rebuilt in place
                // through its InitUI wrapper if already open, or activated.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroListFrame, false);
                }
                if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroLotteryFrame))
                {
                    BistroLotteryFrame.Instance.CallWapperFunction("InitUI", null);
                }else
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroLotteryFrame);
                // update the remaining counts & times in frame
                BistroLotteryFrame.Instance.CallWapperFunction("UpdateResourceUIValue", null);
                // isFirstElit is only read when its Specified flag says the server sent it, so an
                // unset field never triggers the analytics event.
                if(recruitMsg.response.isFirstElitSpecified && recruitMsg.response.isFirstElit)
                {
                    TalkingDataAppCpaSender.SendCustEvent(TDCustomEvent.FIRST_VALENTINE);
                }
            }
        }

        /// <summary>
        /// Mystery summon follows the recruit flow step for step, except that it has no buy reward,
        /// does not mark new heroes in the rune data and sends no analytics event.
        /// </summary>
        public static void HandleMysteryRecuritResponse(PBBaseMessage msg)
        {
            HttpMsgSender.Http_HeroManagemnet_Sender.IsSendingRecruitMessage = false;
            PBMysterySummonMessage recruitMsg = msg.mysterySummon;
            if (recruitMsg.commonResponse.success)
            {
                DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

                if (recruitMsg.commonResponse.city != null)
                {
                    if(recruitMsg.commonResponse.city.hasHeroes)
                    {
                        dataWarrior.UpdateHeros(recruitMsg.commonResponse.city.heroes);
                    }
                    if(recruitMsg.commonResponse.city.hasSoulFragments)
                    {
                        dataWarrior.UpdateSouls(recruitMsg.commonResponse.city.soulFragments);
                    }
                    // Same two-step guide check as in the recruit handler, so one response can
                    // advance the guide twice.
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="NormalRoot/Root/1")
                    {
                        App.Game.NewbieGuideMgr.NextStep();
                    }
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="NormalRoot/Root/2")
                    {
                        App.Game.NewbieGuideMgr.NextStep();
                    }                    
                }
                BistroLotteryFrame.Instance.rewards.Clear();
                BistroLotteryFrame.Instance.rewards.AddRange(recruitMsg.response.rewards);
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroListFrame, false);
                }
                if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroLotteryFrame))
                {
                    BistroLotteryFrame.Instance.CallWapperFunction("InitUI", null);
                }else
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroLotteryFrame);
                // update the remaining counts & times in frame
                BistroLotteryFrame.Instance.CallWapperFunction("UpdateResourceUIValue", null);
            }
        }

        /// <summary>
        /// On success, refreshes the inherit frame's rewards and, only when they are open, the
        /// current hero list and the hero information frame.
        /// </summary>
        public static void HandleHeroPromoteResponse(PBBaseMessage msg)
        {
            PBPromoteHeroMessage promoteMsg = msg.promoteHero;
            if (promoteMsg.commonResponse.success)
            {
                // The inherit frame is fetched and refreshed without an active check, unlike the
                // two frames below.
                HeroInheritFrame heroInheritFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.HeroInheritFrame) as HeroInheritFrame;
                heroInheritFrame.CallWapperFunction("RefreshRewards");
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
                {
                    HeroListFrame heroListframe = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.HeroListFrame) as HeroListFrame;
                    heroListframe.CallWapperFunction("RefreshCurrentList");
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    HeroInformationFrame.Instance.Refresh();
                }
            }
        }

        /// <summary>
        /// Hands the rewards returned by the reset to the altar frame singleton; a failed reset
        /// leaves the frame untouched.
        /// </summary>
        public static void HandleHeroResetResponse(PBBaseMessage msg)
        {
            PBHeroResetMessage resetMsg = msg.heroReset;
            if (resetMsg.commonResponse.success)
            {
                HeroAltarFrame.Instance.HeroResetSuccess(resetMsg.response.rewards);
            }
        }

        /// <summary>
        /// The sacrifice response is read for its success flag only; the altar frame is just told
        /// that it succeeded.
        /// </summary>
        public static void HandleHeroSacrificeResponse(PBBaseMessage msg)
        {
            PBHeroSacrificeMessage sacrificeMsg = msg.ACT_HERO_SACRIFICE;
            if (sacrificeMsg.commonResponse.success)
            {
                HeroAltarFrame.Instance.HeroSacrificeSuccess();
            }
        }

        /// <summary>
        /// On success, opens the evolve confirm frame, then points the information frame at the
        /// evolved hero by copying the confirm frame's static HeroID and re-reading that hero from
        /// the warrior data before refreshing.
        /// </summary>
        public static void HandleHeroEvolveResponse(PBBaseMessage msg)
        {
            PBEvolveHeroMessage evolveMsg = msg.evolveHero;
            if (evolveMsg.commonResponse.success)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroEvolveConformFrame);
                DataSysWarrior datawarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                // HeroID must be copied before GetHero, because the lookup on the next line reads
                // HeroInformationFrame.HeroID.
                HeroInformationFrame.HeroID = HeroEvolveConformFrame.HeroID;
                HeroInformationFrame.Hero = datawarrior.GetHero(HeroInformationFrame.HeroID);
                HeroInformationFrame.Instance.Refresh();
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
                {
                    HeroListFrame.Instance.CallWapperFunction("RefreshCurrentList");
                }
                // Switches the information frame to its skill table only when it is open, while
                // the Refresh above runs either way.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    HeroInformationFrame.Instance.RefreshToSkillTable();
                }
                // Advances the guide only when its arrow targets the advance button path, so
                // evolving outside the guide leaves it alone.
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Panel/bg/shuxing/Data/AdvButton")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
            }
        }

        /// <summary>
        /// Advances the guide if its arrow targets the hero choice item, then broadcasts
        /// UpdateHeroToBattleIndicator for listeners of that event.
        /// </summary>
        public static void HandlePBHeroCanFightMessage(PBBaseMessage msg)
        {
            PBHeroCanFightMessage message = msg.heroCanFight;
            if (message.commonResponse.success)
            {
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Panel/Grid/ChooseHeroItem(Clone)")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                App.Game.EventMgr.SendEvent(new GameEvent.NorGameEvent("UpdateHeroToBattleIndicator"));
            }
        }
                                           
        /// <summary>
        /// Looks up the hero whose gid the lottery frame stored in ConvertHeroGid, marks it new,
        /// advances the guide, refreshes the main UI and then shows the lottery frame with that
        /// hero as its only reward.
        /// </summary>
        public static void HandlePBConvertSoulToHeroMessage(PBBaseMessage msg)
        {
            PBConvertSoulToHeroMessage message = msg.convertSoulToHero;
            if (message.commonResponse.success)
            {
                DataSysWarrior ws = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                PBViewHero hero = ws.GetHeroWithSameGid(BistroLotteryFrame.Instance.ConvertHeroGid);
                // If no hero with that gid is found, the handler logs an error and stops, so no
                // frame changes or guide steps happen.
                if (hero == null)
                {
                    Debug.LogError("Soul to Hero failed");
                    return;
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroListFrame,false);
                }
                DataSysRune data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
                data.PushNewHero(hero.gid);

                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="Panel/GridHero/item0/SoulItem(Clone)")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                MainUIFrame.Instance.UpdateMainUIValue();

                // Built as a closure so it can run either now or later through the state switch;
                // it captures hero, and reads the camera position and rotation when it runs, not
                // when it is built.
                System.Action action = new Action(()=>{
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BuildingMenuSelectFrame))
                    {
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingMenuSelectFrame,false);
                    }
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroFrame))
                    {
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BistroFrame,false);
                    }
                    // The single reward carries the hero's instance id and its gid, so the lottery
                    // frame shows this hero alone.
                    PBViewUserReward reward = new PBViewUserReward();
                    reward.id = hero.id;
                    reward.type = BistroLotteryFrame.Instance.ConvertHeroGid;
                    BistroLotteryFrame.Instance.rewards.Clear();
                    BistroLotteryFrame.Instance.rewards.Add(reward);
                    // The current camera position and rotation are saved on the lottery frame
                    // before it opens, and the frame is flagged to return to the hero list when
                    // closed.
                    var camai = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;     
                    BistroLotteryFrame.Instance.OriCamPos = camai.Camera.UnityCamera.transform.position;  
                    BistroLotteryFrame.Instance.OriCamRotation = camai.Camera.UnityCamera.transform.rotation;
                    BistroLotteryFrame.Instance.ReturnToHeroListOnClose = true;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroLotteryFrame);
                });
                
                
                // Outside the building state the action is not called here; it travels in the
                // switch parameters as GotoSummonCallback. Inside the building state it runs at
                // once.
                if (App.Game.GameStateMgr.ActiveState.ID != GameStateID.ST_BUILDING)
                {
                    BuildingStateParam param = new BuildingStateParam(EBattle3DType.eNormal, false,0);
                    param.GotoSummonCallback = action;
                    App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, param, true);
                }
                else{
                    action();
                }
                
            }
        }

        /// <summary>
        /// As with recruiting, two separate guide checks can advance two steps, then the same
        /// indicator event as the can-fight and unequip handlers is broadcast.
        /// </summary>
        public static void HandlePBEquipHeroMessage(PBBaseMessage msg)
        {
            PBEquipHeroMessage message = msg.equipHero;
            if (message.commonResponse.success)
            {
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="Panel/Grid/item0/EquipChooseItem")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="ScrollView/Grid/item0/ListItem(Clone)")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                App.Game.EventMgr.SendEvent(new GameEvent.NorGameEvent("UpdateHeroToBattleIndicator"));
            }
        }

        /// <summary>
        /// Unequipping only broadcasts the indicator event; it has no guide step.
        /// </summary>
        public static void HandlePBUnEquipHeroMessage(PBBaseMessage msg)
        {
            PBUnEquipHeroMessage message = msg.unEquipHero;
            if (message.commonResponse.success)
            {
                App.Game.EventMgr.SendEvent(new GameEvent.NorGameEvent("UpdateHeroToBattleIndicator"));
            }
        }

        /// <summary>
        /// Refreshes the information frame without checking that it is open, then advances the
        /// guide when its arrow target matches the skill cost Add path.
        /// </summary>
        public static void HandlePBEnhanceHeroSkillMessage(PBBaseMessage msg)
        {
            PBEnhanceHeroSkillMessage message = msg.enhanceHeroSkill;
            if (message.commonResponse.success)
            {
                HeroInformationFrame.Instance.Refresh();
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "InfoPanel/bg/jineng/cost/Add")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
            }
        }

        /// <summary>
        /// Refreshes the information frame, shows its strength attributes and plays the technology
        /// sound, all without checking that the frame is open.
        /// </summary>
        public static void HandlePBEnhanceHeroAllEquipMessage(PBBaseMessage msg)
        {
            PBEnhanceHeroAllEquipMessage message = msg.enhanceHeroAllEquip;
            if (message.commonResponse.success)
            {
                HeroInformationFrame.Instance.Refresh();
                HeroInformationFrame.Instance.ShowStrAtts();
                App.SoundMgr.Play(Base.Sound.AudioResources.technology, false, false, 1f);
            }
        }

    }
}
