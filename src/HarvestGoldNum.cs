/*
 * Shows a floating harvested-gold number that, over 1.5 seconds, grows, rises and fades, and
 * destroys itself after 3 seconds. Awake copies settings from an XDataHarvestGoldNum component if
 * one is present.
 */
using UnityEngine;

public class HarvestGoldNum : MonoBehaviour {
	public UILabel GoldNum;
	public float DelayTime;
	private Vector3 scale;
	private Vector3 pos;

	void Start() {
		DelayTime = 1.5f;
		Invoke("DeleteMyself", 3);
		scale = gameObject.transform.localScale;
		pos = gameObject.transform.localPosition;
	}
	void DeleteMyself() {
		Destroy(gameObject);
	}
	void Update() {
		DelayTime -= LittleEmpire2.App.Clock.DeltaTimeSec;
		if (DelayTime > 0) {
			// The scale multiplier grows from 1.5 to 3. For example, when DelayTime is 0.75,
			// tempscale is 1.5 and the scale is 2.25 times the original.
			float tempscale = 1 + (1.5f - DelayTime) / 1.5f;
			gameObject.transform.localScale = scale * tempscale * 3 / 2;
			gameObject.transform.localPosition = new Vector3(pos.x, pos.y + 2f * (1.5f - DelayTime), pos.z);
			GoldNum.alpha = (DelayTime / 1.5f);
		}
	}
	void Awake() {
		XDataHarvestGoldNum xdg = GetComponent<XDataHarvestGoldNum> ();
		if (xdg != null) {
			enabled = xdg.enabled;
			GoldNum = xdg.GoldNum;
			DelayTime = xdg.DelayTime;
		}
	}
}
