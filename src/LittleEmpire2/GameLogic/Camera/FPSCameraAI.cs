/*
 * Follows the first avatar in the scene with a perspective camera whose near plane is 0.01, using
 * far and size values from the activation parameter.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
	internal class FPSCameraAI : CameraAI
	{
		private Transform follow;

		public FPSCameraAI(int id, GameCamera cam) : base(id, cam)
		{
		}

		public override void Active(CameraAIParam param)
		{
			base.cam.Orthographic = false;
			NormalCamAIParam normalCamAIParam = param as NormalCamAIParam;
			base.cam.OrthographicSize = normalCamAIParam.middleSize;
			base.cam.Near = 0.01f;
			base.cam.Far = normalCamAIParam.far;
			List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_AVATAR);
			this.follow = logicObjsByType[0].Go.transform;
		}

		public override void LateUpdate()
		{
			// Places the camera 1.6 units up and 1.8 units behind the avatar, facing the avatar's
			// forward direction.
			base.cam.UnityCamera.transform.position = this.follow.position + new Vector3(0f, 1.6f, 0f) + this.follow.forward * -1.8f;
			base.cam.UnityCamera.transform.forward = this.follow.forward;
		}
	}
}
