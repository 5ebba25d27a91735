/*
 * Holds four atlases and an infinite list populator set in the inspector, and hands its type name
 * and object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceIconChooseFrameWrapper : MonoBehaviour {
    /// <summary>
    /// Each atlas is separate, so an icon name only resolves against the atlas it belongs to.
    /// </summary>
    public UIAtlas HeadAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas SkillAtlas;
    public UIAtlas ArtifactAtlas;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
