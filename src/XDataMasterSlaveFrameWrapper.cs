/*
 * Holds no fields and only registers its GameObject with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataMasterSlaveFrameWrapper : MonoBehaviour {
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
