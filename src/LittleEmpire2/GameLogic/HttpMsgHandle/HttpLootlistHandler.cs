/*
 * Handles three loot (arena grab) responses: the opponent list, a fight result and artifact
 * synthesis. Each static handler reads its own sub-message from the shared PBBaseMessage and
 * branches on commonResponse.success. The fight handler refills static buffers on
 * BattleResultFrame and passes the playback to the active 3D battle state. The synthesis handler
 * completes a one-shot callback that must be registered before the response arrives.
 */
using rpc;
using UnityEngine;
using System;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using LBE.Data;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.GameState;


namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    public class HttpLootlistHandler
    {
		/// <summary>
		/// One-shot listener for the synthesis result. It is invoked at most once per response and
		/// then cleared, receiving the message on success and null on failure, so it must be set
		/// again before each request.
		/// </summary>
		public delegate void LootSynthesisArtifactHandler(PBSynthesisArtifactMessage message);
		public static LootSynthesisArtifactHandler lootSynthesisArtifactCallBack;

        public static void HandleLootListResponse(PBBaseMessage msg)
        {
            PBArenaGrabFindOppsMessage response = msg.arenaGrabFindOpps;

            if (response.commonResponse.success)
            {
                System.Collections.Generic.List<view.PBViewPVPOpponent> items = response.response.opps;
                LootListFrame.Instance.HandleLootListMsg(items);
            }

            Logger.Log("HandleLootListResponse");
        }

        public static void HandlePBArenaGrabFightMessageResponse(PBBaseMessage msg)
        {
            PBArenaGrabFightMessage response = msg.arenaGrabFight;

			if (response.commonResponse.success) {
				CommonResponseHandle.Handle (response.commonResponse, true);

				// The previous fight's buffers are cleared before refilling, so stale level-ups
				// and rewards are not shown with this result.
				DataSysPlayBackData.LootNotInBattleHeros.Clear ();
				BattleResultFrame.heroLevelUps.Clear ();
				BattleResultFrame.heroLevelUps.AddRange (response.response.heroLevelUp);
				if (null != response.response.summary) {
					BattleResultFrame.Summary = response.response.summary;
				} else {
					Logger.LogError ("No Summary");
				}

				BattleResultFrame.rewards.Clear ();

				Logger.Log ("response.response.reward:" + response.response.reward.Count);
				// Rewards are flattened into triples of type, count and level. For two rewards the
				// list holds six values, with reward i at indices 3i, 3i+1 and 3i+2.
				foreach (view.PBViewReward reward in response.response.reward) {
					BattleResultFrame.rewards.Add (reward.type);
					BattleResultFrame.rewards.Add (reward.count);
					BattleResultFrame.rewards.Add (reward.level);
				}
				// The playback is cached only when a 3D battle state is active; otherwise it is
				// not kept.
				if(App.Game.GameStateMgr.ActiveState is Battle3DState)
				{
                    (App.Game.GameStateMgr.ActiveState as Battle3DState).CachePlaybackAsset(new PlaybackData[] { response.response.playback });
				}
			}
			else 
			{
			//offline
					if (response.commonResponse.error == 453 || response.commonResponse.error == 454)
					{
						// Codes 453 and 454 show a localized text keyed "error_" plus the code,
						// and confirming it switches to the building state. Any other code goes
						// through the generic error display.
						string strContent = MultilanguageMgr.GetMutiText("error_" + response.commonResponse.error);
						UICommon.ShowNetError(strContent, null, (confirm) =>{
							App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0), true);
						});

					} else
					{
						UICommon.ShowNetErrorCode(response.commonResponse);
					}
				Logger.Log("error code:" + response.commonResponse.error);
			}
            Logger.Log("HandlePBArenaGrabFightMessageResponse");
        }

		public static void HandlePBSynthesisArtifactMessage(PBBaseMessage msg)
		{
			PBSynthesisArtifactMessage response = msg.synthesisArtifact;
			
			if (response.commonResponse.success) {
				CommonResponseHandle.Handle (response.commonResponse, true);
				if(null != lootSynthesisArtifactCallBack)
				{
					lootSynthesisArtifactCallBack(response);
					lootSynthesisArtifactCallBack = null;
				}
			}
			else {
				Logger.Log ("error code:" + response.commonResponse.error);
				UICommon.ShowNetErrorCode (response.commonResponse);
				
				// Code 491 also passes the failed common response to the shared handler, after the
				// error has already been shown.
				if (response.commonResponse.error == 491) {
					CommonResponseHandle.Handle (response.commonResponse);
				}
				if(null != lootSynthesisArtifactCallBack)
				{
					lootSynthesisArtifactCallBack(null);
					lootSynthesisArtifactCallBack = null;
				}
			}
			Logger.Log("HandlePBSynthesisArtifactMessage");
		}
    }
}
