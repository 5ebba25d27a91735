/*
 * Shakes the battle camera when the component starts, but only if the current camera uses
 * BattleObserveCamAI. It first gives a 1-second light shake of 0.1 per axis. After 0.8 seconds a
 * stronger 0.5-second shake of 0.3 follows, and its completion removes this component.
 */
using UnityEngine;
using System.Collections;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Camera;

public class ShakeCamera : MonoBehaviour {

	void Start () {
		GameCamera cam = App.Game.LogicSceneMgr.Camera;
		if(cam == null) return;
		BattleObserveCamAI loAI = cam.CameraAI as BattleObserveCamAI;
		if(loAI == null)	return;
		
		GameObject loLookTarget = cam.UnityCamera.gameObject;
		
		Hashtable loHashTable = new Hashtable();
		loHashTable["time"] = 1f;
		loHashTable["amount"] = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ShakePosition(loLookTarget, loHashTable);
		

		Hashtable loHashEnd = new Hashtable();
		loHashEnd["time"] = 0.5f;
		loHashEnd["amount"] = new Vector3(0.3f, 0.3f, 0.3f);
		loHashEnd["delay"] = 0.8f;
		loHashEnd["oncomplete"] = "OnComplete";
		loHashEnd["oncompletetarget"] = gameObject;
		iTween.ShakePosition(loLookTarget, loHashEnd);
	}

	void OnComplete()
	{
		Destroy(this);
	}
}
