/*
 * Passes input to the alliance adventure field, but only while the building state is active and
 * the camera uses the alliance adventure AI. Horizontal drags become pans, a drag exit ends the
 * pan, and a click is forwarded with its screen position.
 */
using System;
using LittleEmpire2.GameLogic.Camera;
using UnityEngine;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.Operation
{
	public class AllianceAdventureOperationMgr : OperationMgr
	{
		/// <summary>
		/// The x of the last drag event; NaN means there was no earlier event in the current drag.
		/// </summary>
		float previousX = Single.NaN;

		public AllianceAdventureOperationMgr()
		{
			listener = new InputActionListener();
			listener.active = true;
			listener.callBack = CaptureInputAction;
			listener.prior = InputActionPrior.INPUT_OP;
			App.InputMgr.ActionMgr.RegisterListener(listener);
			InputMgr.ForceUIPenerate = false;
		}

		public override void Release()
		{
			App.InputMgr.ActionMgr.UnRegisterListener(listener);
			InputMgr.ForceUIPenerate = false;
		}

		protected override void CaptureInputAction(InputAction action)
		{
			BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
			AllianceAdventureCamAI camAI = App.Game.LogicSceneMgr.Camera.CameraAI as AllianceAdventureCamAI;
			if (buildingState != null && camAI != null)
			{
				switch (action.id)
				{
				case (InputActionId.IA_OnePointDrag):
					IA_OnePointDrag op = (IA_OnePointDrag)action;

					Vector2 point = op.pos;
					// The first drag event only records x, and later ones pan by the change. For
					// example, moving from 200 to 230 calls OnPan(30).
					if (!Single.IsNaN(previousX))
					{
						buildingState.AllianceAdventureField.OnPan(point.x - previousX);
					}
					previousX = point.x;
					break;

				case (InputActionId.IA_OnePointDragExit):
					// Resetting to NaN keeps the next drag from panning by the distance between
					// two separate gestures.
					previousX = Single.NaN;
					buildingState.AllianceAdventureField.OnPanExit();
					break;

				case InputActionId.IA_OnePointClick:
					IA_OnePointClick opClick = (IA_OnePointClick)action;
					Vector2 clickPos = opClick.pos;

					buildingState.AllianceAdventureField.OnClick(clickPos);
					break;
				}
			}
		}
	}
}
