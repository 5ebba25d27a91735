/*
 * Shows a buff icon with its remaining count. A press shows a description panel with the same
 * count, and the panel hides 2 seconds after release. RefreshBuffItem writes the icon, count and
 * text.
 */
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class CrusadeBuffItem : MonoBehaviour {

    public UISprite buffIcon;
    public UILabel buffLeftNumInIcon;
    public GameObject descObject;
    public UILabel desc;
    public UILabel leftNumInDesc;

    // Use this for initialization
    void Start() {
        // The panel starts hidden and only appears while pressed.
        descObject.SetActive(false);
    }

    void OnPress(bool isDown) {
        if (isDown) {
            descObject.SetActive(true);
            // Cancelling a pending hide on a new press keeps the panel up if the user presses
            // again within the 2 seconds.
            CancelInvoke("HideDescObject");
        } else {
            Invoke("HideDescObject", 2f);
        }
    }

    void RefreshBuffIcon() {
        //refresh buffIcon, make masked icon show up correctly.
        buffIcon.gameObject.SetActive(false);
        buffIcon.gameObject.SetActive(true);
    }

    void HideDescObject() {
        descObject.SetActive(false);
    }

    /// <summary>
    /// leftNum is written to both the icon label and the description label, so they always match.
    /// </summary>
    public void RefreshBuffItem(string icon, int leftNum, string des) {
        buffIcon.spriteName = icon;
        buffLeftNumInIcon.text = leftNum.ToString();
        desc.text = des;
        leftNumInDesc.text = leftNum.ToString();
    }

    void Awake() {
        XDataCrusadeBuffItem data = GetComponent<XDataCrusadeBuffItem>();
        if (data != null) {
            enabled = data.enabled;
            buffIcon = data.buffIcon;
            buffLeftNumInIcon = data.buffLeftNumInIcon;
            descObject = data.descObject;
            desc = data.desc;
            leftNumInDesc = data.leftNumInDesc;
        }
    }
}
