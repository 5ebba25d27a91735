/*
 * Lets the player pick a level on the adventure level map by tapping. On Android and iPhone a
 * press is used, and in the macOS or Windows editor a click. The tap is raycast into the scene,
 * and the hit is resolved into a selected logic object. ExecuteSelection then moves the
 * LevelSelector to that object's LevelNode.
 */
#define STAND_ALONE_DEBUG  // Enable this option for logging debug messages.
using UnityEngine;
using LittleEmpire2.Base.InputManager;

using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.Operation
{
	public class AdventureLevelMapOperationMgr : OperationMgr
	{
		LogicObj selectedObj;

		public AdventureLevelMapOperationMgr()
		{
			listener = new InputActionListener ();
			listener.active = true;
			listener.callBack = CaptureInputAction;
			listener.prior = InputActionPrior.INPUT_OP;
			App.InputMgr.ActionMgr.RegisterListener (listener);
		}

		public override void Release ()
		{
			App.InputMgr.ActionMgr.UnRegisterListener (listener);
		}

		protected override void CaptureInputAction (InputAction inputAction)
		{
			Logger.Log ("Capture Input Action.");
			switch(inputAction.id)
			{
			case (InputActionId.IA_OnePointPress):
				// Press and click are split by platform, so each device reacts to one gesture;
				// other platforms select nothing.
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					IA_OnePointPress opPress = inputAction as IA_OnePointPress;
					GameObject go = App.Game.LogicSceneMgr.GetRaycastGo(opPress.pos);
					selectedObj = App.Game.LogicSceneMgr.SelectObj(go, 500);
					ExecuteSelection();
				}
				break;
			case (InputActionId.IA_OnePointClick):
				if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				{
					IA_OnePointClick opClick = inputAction as IA_OnePointClick;
					GameObject go = App.Game.LogicSceneMgr.GetRaycastGo(opClick.pos);
					selectedObj = App.Game.LogicSceneMgr.SelectObj(go, 500);
					ExecuteSelection();
				}
				break;
			}
		}

		private void ExecuteSelection()
		{
			// Nothing happens when no object, or no game object, was selected. Otherwise the scene
			// must hold an object named LevelSelector.
			if(selectedObj != null && selectedObj.Go != null)
			{
				string name = selectedObj.Go.name;
				Logger.Log ("Tap action detected: " + name);

				GameObject go = GameObject.Find("LevelSelector");
				LevelSelector ls = go.GetComponent<LevelSelector>();

				ls.MoveTo(selectedObj.Go.GetComponent<LevelNode>());
			}
		}
	}
}
