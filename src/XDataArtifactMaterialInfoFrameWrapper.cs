/*
 * Holds icon, background and frame parts, three labels, and an item template with its grid, all
 * from the inspector. Awake hands the type name and object to CodeUpdateManager.
 */
using UnityEngine;

public class XDataArtifactMaterialInfoFrameWrapper : MonoBehaviour {
    public XDataItemIcon Icon;
    public XDataItemBackground IconBg;
    public XDataItemFrame IconFrame;
    public UILabel NameLabel;
    public UILabel CountLabel;
    public UILabel DescriptionLabel;

    /// <summary>
    /// A typed item template, so code cloning it gets this component directly.
    /// </summary>
    public XDataArtifactIconNameItem Item;
    public UIGrid Grid;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
