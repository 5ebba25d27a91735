/*
 * At Awake, copies the six atlas references and the enabled state from a sibling XDataAtlasFrame
 * when one is attached, then passes all six atlases to UIUtils.SetAtlas. Without that component,
 * the inspector-assigned fields are passed unchanged.
 */
using UnityEngine;

public class AtlasFrame : MonoBehaviour
{
    public UIAtlas AtlasUICommon;
    public UIAtlas AtlasHead;
    public UIAtlas AtlasItem;
    public UIAtlas AtlasArtifact;
    public UIAtlas AtlasSkill;
    public UIAtlas AtlasGlyph;

    void Awake()
    {
        //加载
        XDataAtlasFrame XAtlasFrame = this.GetComponent<XDataAtlasFrame>();
        if (XAtlasFrame != null)
        {
            this.enabled = XAtlasFrame.enabled;
            AtlasUICommon = XAtlasFrame.AtlasUICommon;
            AtlasHead = XAtlasFrame.AtlasHead;
            AtlasItem = XAtlasFrame.AtlasItem;
            AtlasArtifact = XAtlasFrame.AtlasArtifact;
            AtlasSkill = XAtlasFrame.AtlasSkill;
            AtlasGlyph = XAtlasFrame.AtlasGlyph;
        }

        LittleEmpire2.GameLogic.UI.Utils.UIUtils.SetAtlas(AtlasUICommon, AtlasHead, AtlasItem, AtlasArtifact, AtlasSkill, AtlasGlyph);
    }

    void Update()
    {
    }
}
