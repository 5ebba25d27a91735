/*
 * Shows one artifact's details: icon, background, frame, name, description, an optional count, and
 * a grid of the artifacts listed in its make-up configuration. Awake first fills the view
 * references from an XDataArtifactMaterialInfoFrameWrapper on the same object, if there is one.
 * Callers then set the quantity flag and pass the artifact to SetData, which redraws everything
 * from it.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;

public class ArtifactMaterialInfoFrameWrapper : MonoBehaviour
{
    public ItemIcon Icon;
    public ItemBackground IconBg;
    public ItemFrame IconFrame;
    public UILabel NameLabel;
    public UILabel CountLabel;
    public UILabel DescriptionLabel;
    public ArtifactIconNameItem Item;
    public UIGrid Grid;

    private PBViewHeroArtifact artifact;

    /// <summary>
    /// Read only inside RefreshUI, so a change takes effect on the next SetData call, not
    /// immediately.
    /// </summary>
    bool showQuantity;

    public void SetShowQuantity(bool showQuantity)
    {
        this.showQuantity = showQuantity;
    }

    public void SetData(PBViewHeroArtifact artifact)
    {
        this.artifact = artifact;

        RefreshUI();
    }

    void RefreshUI()
    {
        // The artifact's gid is used as the GlobalType for the icon, background, frame and name,
        // so all four show the same item.
        var type = (GlobalType)artifact.gid;

        Icon.SetIconType(type, 0);
        IconBg.SetItemType(type, false);
        IconFrame.SetItemType(type, false);
        NameLabel.text = type.GetName();

        DescriptionLabel.text = MultilanguageMgr.GetMutiText(artifact.GetConfInfo());

        if (showQuantity)
        {
            CountLabel.gameObject.SetActive(true);
            CountLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_191"), artifact.count);
        }
        else
        {
            CountLabel.gameObject.SetActive(false);
        }

        var itemList = artifact.GetConfMakeUpArtifacts();

        // Clearing first keeps repeated SetData calls from stacking entries; each id then gets a
        // clone of the Item template, activated explicitly since a clone copies the template's
        // active state.
        Grid.gameObject.RemoveAllChildren();
        for (var i = 0; i < itemList.Count; i++)
        {
            var typeId = itemList[i];
            var item = NGUITools.AddChild(Grid.gameObject, Item.gameObject);
            item.SetActive(true);
            var script = item.GetComponent<ArtifactIconNameItem>();
            script.SetArtifactType((GlobalType)typeId);
        }
    }

	private void Awake()
    {
		// The XData component is optional; when present, its enabled state and references replace
		// the inspector ones. Each component slot takes the existing component on the referenced
		// object or, if none, a newly added one; labels and grid are copied as they are.
		var xui = this.GetComponent<XDataArtifactMaterialInfoFrameWrapper> ();
		if (xui != null) {
			this.enabled = xui.enabled;

			if (xui.Icon != null) 
			{
				this.Icon = xui.Icon.gameObject.GetComponent<ItemIcon> ();
				if (this.Icon == null)
				{
					this.Icon = xui.Icon.gameObject.AddComponent<ItemIcon> ();
				}
			}
			if (xui.IconBg != null) 
			{
				this.IconBg = xui.IconBg.gameObject.GetComponent<ItemBackground> ();
				if (this.IconBg == null)
				{
					this.IconBg = xui.IconBg.gameObject.AddComponent<ItemBackground> ();
				}
			}
			if (xui.IconFrame != null) 
			{
				this.IconFrame = xui.IconFrame.gameObject.GetComponent<ItemFrame> ();
				if (this.IconFrame == null)
				{
					this.IconFrame = xui.IconFrame.gameObject.AddComponent<ItemFrame> ();
				}
			}
			this.NameLabel = xui.NameLabel;
			this.CountLabel = xui.CountLabel;
			this.DescriptionLabel = xui.DescriptionLabel;
			if (xui.Item != null) 
			{
				this.Item = xui.Item.gameObject.GetComponent<ArtifactIconNameItem> ();
				if (this.Item == null)
				{
					this.Item = xui.Item.gameObject.AddComponent<ArtifactIconNameItem> ();
				}
			}
			this.Grid = xui.Grid;
		}
    }
}
