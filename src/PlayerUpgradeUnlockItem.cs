/*
 * Shows one unlock row made of an arrow, a name and a description. When an
 * XDataPlayerUpgradeUnlockItem is attached, Awake takes those references from it.
 */
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using config;

public class PlayerUpgradeUnlockItem : UnityEngine.MonoBehaviour {
    public UISprite GOArrow;
    public UILabel LabelName;
    public UILabel LabelDescription;

    // Use this for initialization
    private void Start() {
    }

    private void Awake() {
        var raw = GetComponent<XDataPlayerUpgradeUnlockItem>();
        if (raw != null) {
            enabled = raw.enabled;
            GOArrow = raw.GOArrow;
            LabelName = raw.LabelName;
            LabelDescription = raw.LabelDescription;
        }
    }

    public void InitItem(string itemName, string description) {
        // The arrow is shown only when there is a name. An empty or null name hides it but still
        // writes the empty text.
        GOArrow.enabled = !string.IsNullOrEmpty(itemName);
        LabelName.text = itemName;
        LabelDescription.text = description;
    }
}
