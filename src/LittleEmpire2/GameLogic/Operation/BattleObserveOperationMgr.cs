/*
 * Turns touch input into camera moves while watching a battle. One-finger drags pan the camera
 * sideways by how far the touch point moved across the terrain. Two-finger drags scale by the
 * distance between the fingers and rotate by the angle of the line between them. Presses and
 * clicks reset the rotation baseline. Input is ignored when there is no BattleObserveCamAI, while
 * the new-feature frame is open, or during a sequence PVE transition.
 */
#define STAND_ALONE_DEBUG  // Enable this option for logging debug messages.
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.Operation
{
	internal class BattleObserveOperationMgr : OperationMgr
	{
		/// <summary>
		/// Angles in radians of the line between two fingers, from the previous and the latest
		/// rotate events; both at zero means there is no baseline yet.
		/// </summary>
		private float oldRotation;
		private float currentRotation;
		private Vector2 previousPoint;
		private bool startDrag;

		public BattleObserveOperationMgr()
		{
			listener = new InputActionListener();
			listener.active = true;
			listener.callBack = CaptureInputAction;
			listener.prior = InputActionPrior.INPUT_OP;
			App.InputMgr.ActionMgr.RegisterListener(listener);
		}

		public override void Release()
		{
			App.InputMgr.ActionMgr.UnRegisterListener(listener);
		}

		protected override void CaptureInputAction(InputAction inputAction)
		{
			BattleObserveCamAI camAi = App.Game.LogicSceneMgr.Camera.CameraAI as BattleObserveCamAI;

			if (camAi == null || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.NewFeatureFrame))
			{
				return;
			}

			Battle3DState battle3DState = App.Game.GameStateMgr.ActiveState as Battle3DState;
			if (battle3DState != null && battle3DState.IsSequencePveTranslating)
			{
				return;
			}

			switch (inputAction.id)
			{
				case (InputActionId.IA_OnePointDrag):
					IA_OnePointDrag op = (IA_OnePointDrag)inputAction;
					var currentPoint = op.pos;
					// The first drag event only stores its point, so later moves have a starting
					// point.
					if (this.startDrag)
					{
						MoveCamera(camAi, currentPoint);
					}
					else
					{
						this.startDrag = true;
					}
					this.previousPoint = currentPoint;
					break;

				case (InputActionId.IA_OnePointDragExit):
					this.startDrag = false;
					break;

				case (InputActionId.IA_OnePointPress):
					currentRotation = oldRotation = 0;
					camAi.PrepareLookScale();
					break;

				case (InputActionId.IA_OnePointClick):
					currentRotation = oldRotation = 0;
					camAi.PrepareLookScale();
					break;

				case (InputActionId.IA_TwoPointDragExit):
					break;

				case (InputActionId.IA_TwoPointClick):
					currentRotation = oldRotation = 0;
					camAi.PrepareLookScale();
					break;

				case (InputActionId.IA_TwoPointDrag):
					IA_TwoPointDrag op0 = (IA_TwoPointDrag)inputAction;
					float dist0 = Vector2.Distance(op0.pos0, op0.pos1);

					camAi.CamLookScale(dist0);
					// The first two-finger drag after a reset only records the angle, and later
					// ones rotate by the change.
					if (currentRotation == 0 && oldRotation == 0)
					{
						Vector2 sub = op0.pos1 - op0.pos0;
						currentRotation = Mathf.Atan2(sub.y, sub.x);
					}
					else
					{
						Vector2 sub = op0.pos1 - op0.pos0;
						RotateCamera(camAi, Mathf.Atan2(sub.y, sub.x));
					}
					break;
			}
		}

		private void RotateCamera(BattleObserveCamAI camAI, float newRotation)
		{
			oldRotation = currentRotation;
			currentRotation = newRotation;

			// The change is wrapped into ±180 and then folded into ±90, so a line that reverses
			// direction counts as no turn. For example, 170° becomes -10°, and -200° becomes 160°
			// and then -20°.
			float rotation = (currentRotation - oldRotation) * Mathf.Rad2Deg;
			if (rotation > 180)
			{
				rotation -= 360;
			}
			else if (rotation < -180)
			{
				rotation += 360;
			}

			if (rotation > 90)
			{
				rotation -= 180;
			}
			else if (rotation < -90)
			{
				rotation += 180;
			}

			camAI.RotateByUser(rotation);
		}

		private void MoveCamera(BattleObserveCamAI camAI, Vector2 currentPoint)
		{
			// Both screen points are projected onto the terrain, and only the x difference between
			// the two hits moves the camera.
			Vector3 oldInsect = App.Game.LogicSceneMgr.GetTerrainInsect(previousPoint);
			Vector3 currentInsect = App.Game.LogicSceneMgr.GetTerrainInsect(currentPoint);
			camAI.MoveByUser(oldInsect.x - currentInsect.x);
		}
	}
}
