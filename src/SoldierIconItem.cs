using UnityEngine;

/// <summary>
/// Holds the labels and icon of a soldier icon; Awake copies them from XDataSoldierIconItem on the
/// same object.
/// </summary>
public class SoldierIconItem : MonoBehaviour {
	public UILabel SName;

	public UILabel SLevel;

	public UILabel SCount;

	public UISprite SIcon;

	// Use this for initialization
	private void Start() {
	
	}
	
	// Update is called once per frame
	private void Update() {
	
	}

	private void Awake() {
		var xdata = GetComponent<XDataSoldierIconItem>();
		if (xdata != null) {
			this.enabled = xdata.enabled;
			this.SName = xdata.SName; this.SLevel = xdata.SLevel; this.SCount = xdata.SCount; this.SIcon = xdata.SIcon;
		}
	}

}
