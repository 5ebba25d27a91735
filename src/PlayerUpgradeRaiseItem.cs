/*
 * Shows one stat row with a name, an old value and a new value. When an
 * XDataPlayerUpgradeRaiseItem is attached, Awake takes the three label references from it, and
 * InitItem only writes the texts.
 */
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using config;

public class PlayerUpgradeRaiseItem : UnityEngine.MonoBehaviour {
    public UILabel LabelName;
    public UILabel LabelOldValue;
    public UILabel LabelNewValue;

    // Use this for initialization
    private void Start() {
    }

    private void Awake() {
        var raw = GetComponent<XDataPlayerUpgradeRaiseItem>();
        if (raw != null) {
            enabled = raw.enabled;
            LabelName = raw.LabelName;
            LabelOldValue = raw.LabelOldValue;
            LabelNewValue = raw.LabelNewValue;
        }
    }

    /// <summary>
    /// The label references must already be set, either serialized or copied by Awake.
    /// </summary>
    public void InitItem(string itemName, int oldValue, int newValue) {
        LabelName.text = itemName;
        LabelOldValue.text = oldValue.ToString();
        LabelNewValue.text = newValue.ToString();
    }
}
