/*
 * Holds the two labels of one attribute row; Awake takes both from an XDataDecoAttrItem when one
 * is attached.
 */
using UnityEngine;

public class DecoAttrItem : MonoBehaviour {
    public UILabel AttrNameLabel;

    public UILabel AttrValueLabel;

    void Awake() {
        XDataDecoAttrItem data = GetComponent<XDataDecoAttrItem>();
        if (data != null) {
            enabled = data.enabled;
            AttrNameLabel = data.AttrNameLabel;
            AttrValueLabel = data.AttrValueLabel;
        }
    }
}
