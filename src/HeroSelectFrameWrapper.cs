using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;

/// <summary>
/// Holds no state of its own; Awake only copies the enabled flag from the XData component.
/// </summary>
public class HeroSelectFrameWrapper : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Awake() {
		XDataHeroSelectFrameWrapper xData = GetComponent<XDataHeroSelectFrameWrapper>();
		if (xData != null) {
			enabled = xData.enabled;
		}
	}
}
