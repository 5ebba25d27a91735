/// <summary>
/// The real half of XDataArtifactListEquipItem (the template of XDataEquipSelect2x1Item): the
/// labels, icon and selection panel of one entry of the equip selection list, which its
/// CodeUpdateManager bind adds by name. Its fields are copied from the XData half as
/// ArtifactListItem does with its own; no code fills the entry yet.
/// </summary>
public class ArtifactListEquipItem : UnityEngine.MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel WearerLabel;
    public UILabel[] AttrNameLabels;
    public UILabel PassiveSkillLabel;
    public UILabel EXPLabel;
    public RichIconView IconView;
    public UILabel RightButtonLabel;
    public EnhanceInputSelectionContainter SelectionContainer;

    void Awake()
    {
        XDataArtifactListEquipItem xdata = GetComponent<XDataArtifactListEquipItem>();
        if (xdata != null)
        {
            this.enabled = xdata.enabled;
            this.NameLabel = xdata.NameLabel;
            this.WearerLabel = xdata.WearerLabel;
            this.AttrNameLabels = xdata.AttrNameLabels;
            this.PassiveSkillLabel = xdata.PassiveSkillLabel;
            this.EXPLabel = xdata.EXPLabel;
            if (xdata.IconView != null)
            {
                this.IconView = xdata.IconView.gameObject.GetComponent<RichIconView>();
                if (this.IconView == null)
                    this.IconView = xdata.IconView.gameObject.AddComponent<RichIconView>();
            }
            this.RightButtonLabel = xdata.RightButtonLabel;
            if (xdata.SelectionContainer != null)
            {
                this.SelectionContainer = xdata.SelectionContainer.gameObject.GetComponent<EnhanceInputSelectionContainter>();
                if (this.SelectionContainer == null)
                    this.SelectionContainer = xdata.SelectionContainer.gameObject.AddComponent<EnhanceInputSelectionContainter>();
            }
        }
    }
}
