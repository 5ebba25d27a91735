/*
 * Shows one artifact type as icon, background, frame and name, and toggles an indicator by the
 * type's config. Awake copies references from an XDataArtifactIconNameItem when present, reusing
 * the matching component on each referenced object or adding one. Nothing redraws on its own;
 * callers must call SetArtifactType, which stores the type and refreshes every widget.
 */
using UnityEngine;
using LittleEmpire2;

public class ArtifactIconNameItem : MonoBehaviour {

    public ItemIcon                 ArtifactIcon;
    public ItemBackground           ArtifactBg;
    public ItemFrame                ArtifactFrame;
    public UILabel                  ArtifactName;
    public GameObject               ArtifactIndicatorObj;

    GlobalType artifactType;

    /// <summary>
    /// 外部接口需要手动调用 更新显示
    /// </summary>
    public void SetArtifactType(GlobalType artifactType) {
        this.artifactType = artifactType;
        RefreshUI();
    }

    private void RefreshUI() {
        ArtifactIcon.SetIconType(artifactType);
        ArtifactBg.SetItemType(artifactType);
        ArtifactFrame.SetItemType(artifactType);
        ArtifactName.text = artifactType.GetName();

        if(ArtifactIndicatorObj != null) 
        {
            var conf = App.Game.ConfigureMgr.GetArtifactConf((int)artifactType);
            // The indicator is touched only when bound, and shows for every config type except
            // ARTIFACT_SOUL; the lookup expects a conf to exist for the cast type.
            ArtifactIndicatorObj.SetActive(conf.type != (int)config.PBArtifactConf.PBArtifactType.ARTIFACT_SOUL);
        } 
    }



    /***************Old Class From Here********************/
    void Awake()
    {
        XDataArtifactIconNameItem xdata = GetComponent<XDataArtifactIconNameItem>();
        if(xdata != null)
        {
            this.enabled = xdata.enabled;
            if(xdata.ArtifactIcon != null)
            {
                // GetComponent comes first so an existing ItemIcon is reused, and AddComponent
                // runs only when none is attached; the background and frame blocks below follow
                // the same pattern.
                this.ArtifactIcon = xdata.ArtifactIcon.gameObject.GetComponent<ItemIcon>();
                if(this.ArtifactIcon == null)
                    this.ArtifactIcon = xdata.ArtifactIcon.gameObject.AddComponent<ItemIcon>();
            }
            if(xdata.ArtifactBg != null)
            {
                this.ArtifactBg = xdata.ArtifactBg.gameObject.GetComponent<ItemBackground>();
                if(this.ArtifactBg == null)
                    this.ArtifactBg = xdata.ArtifactBg.gameObject.AddComponent<ItemBackground>();
            }
            if(xdata.ArtifactFrame != null)
            {
                this.ArtifactFrame = xdata.ArtifactFrame.gameObject.GetComponent<ItemFrame>();
                if(this.ArtifactFrame == null)
                    this.ArtifactFrame = xdata.ArtifactFrame.gameObject.AddComponent<ItemFrame>();
            }
            this.ArtifactName = xdata.ArtifactName;
            this.ArtifactIndicatorObj = xdata.ArtifactIndicatorObj;
        }
    }
}
