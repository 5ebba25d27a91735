/*
 * Shows up to three crusade opponents in fixed player slots and starts a fight against one of
 * them. RefreshUI fills the slots from the user's crusade view. StartFight opens hero preparation,
 * and when that calls back it records the chosen opponent, closes the crusade screens and sends
 * the choice to the server. CloseUI puts the boat back and turns the crusade frame's quit button
 * on again.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;

using view;
using rpc;
using config;

using LittleEmpire2.GameLogic.DataSystem;

using LittleEmpire2.GameLogic.UI;
using Ionic.Zlib;

public class CrusadeChallengeFrameWrapper : MonoBehaviour {

	public GameObject[] CrusadePlayers;

	public UILabel Title;

	void CloseUI()
	{
		// The cast assumes that the active game state is a BuildingState while this frame is open.
		BuildingState curState = (BuildingState)App.Game.GameStateMgr.ActiveState;
		curState.ReturnBoatToOriginalPosition();
		
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeChallengeFrame, false);
		CrusadeFrame.Instance.CallWapperFunction("SetQuitButtonActive", true);
	}

	void UpdateTitle(int idx)
	{
		string formatStr = MultilanguageMgr.GetMutiText("text_1412");
		// The localized template receives idx as its only format argument.
		string title = string.Format(formatStr, idx);
		Title.text = title;
	}

	void RefreshUI()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		PBViewCrusade info = ds.ViewUser.crusade;
		
		
		if (info != null) {
			// Only the first three opponents are shown, each in the CrusadePlayers slot with the
			// same index. With fewer opponents, the later slots keep what they showed before, and
			// a null crusade view changes nothing.
			for (int i = 0; i < info.opponents.Count; i++) {
				if (i < 3) {
					PBViewCrusade.PBOpponent opp = info.opponents [i];
					AddOnePlayerItem (opp, i);
				}
			}
		}
	}
	
	void AddOnePlayerItem(PBViewCrusade.PBOpponent opp, int index)
	{
		CrusadePlayerItem playerItem = CrusadePlayers[index].GetComponent<CrusadePlayerItem> ();
		playerItem.InitUI (opp);
	}

	void Awake () {
		// If the XData component is present, its enabled state and widget references replace the
		// inspector values; otherwise those values stay.
		XDataCrusadeChallengeFrameWrapper baseType = GetComponent<XDataCrusadeChallengeFrameWrapper>();
		if(baseType != null){
			enabled = baseType.enabled;
			CrusadePlayers = baseType.CrusadePlayers;
			Title = baseType.Title;
		}
	}

	void StartFight(int index)
	{
		// index is 1-based: index 1 picks opponents[0], and the same index is sent to the server.
		// The callback re-reads the user data when it runs, so it uses the values current at that
		// point.
		FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() => {
			DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			PBViewCrusade info = ds.ViewUser.crusade;
			CrusadeResultFrame.CurrentWaveIndex = info.currentStage;
			CrusadeChallengeFrame.Instance.opponent = info.opponents[index - 1];
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame);
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeChallengeFrame, false);
			App.Game.GUIFrameMgr.PushStoreFrame();
			// The exit goes through the boat controller when one is active; otherwise the crusade
			// frame is closed directly.
			if (null != CrusadeBoatController.ActiveController) {
				CrusadeFrame.Instance.CallWapperFunction("PreCloseTween");
				CrusadeBoatController.ActiveController.DoExit(false);
			}
			else {
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeFrame);
			}
			HttpCrusadeSender.SendPBCrusadeChooseOpponentMessage(index);
		}, FightHeroPrepareFrame.EPrepareType.eCrusade);
	}
}
