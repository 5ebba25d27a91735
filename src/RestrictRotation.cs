/*
 * Keeps this object's rotation fixed relative to the "InstanceCamera" camera, but only while the
 * adventure chapter camera AI reports that it is not DuringChapter.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.Camera;
public class RestrictRotation : MonoBehaviour {
	const float Threshold = 60;
	Camera myCamera;
	Vector3 positionOffset;
	Quaternion quaternionOffset;

	AdventureChapterCameraAI camAI;

	const float XOffset = 70f;
	void Start () {
		myCamera = GameObject.Find ("InstanceCamera").GetComponent<Camera> ();
		// Start's rotation equals camera × offset, so applying the offset to a later camera
		// rotation keeps the same relative orientation.
		quaternionOffset = Quaternion.Inverse (myCamera.transform.rotation) * transform.rotation;
	}
	
	void Update () {
		// The first Update only looks up the camera AI. If the cast gives null, the lookup is
		// tried again on every frame.
		if (camAI == null)
		{
			camAI = LittleEmpire2.App.Game.LogicSceneMgr.Camera.CameraAI as AdventureChapterCameraAI;
		}
		else if(!camAI.DuringChapter)
		{
			transform.rotation = myCamera.transform.rotation * quaternionOffset;
		}
	}
}
