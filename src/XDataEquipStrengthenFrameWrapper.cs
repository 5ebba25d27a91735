using UnityEngine;

/// <summary>
/// Holds an equipment strengthen panel: icon sprites, name, level, max level and user labels, star
/// display, before/after level and gold labels, and three attribute label arrays. Awake binds the
/// GameObject by class name.
/// </summary>
public class XDataEquipStrengthenFrameWrapper : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UILabel EquipName;
    public UILabel Level;
    public UILabel MaxLevel;
    public UILabel User;
    public GameObject Star;
    public GameObject StarParent;
    public UILabel BeforeLevel;
    public UILabel AfterLevel;
    public UILabel Gold;
    /// <summary>
    /// AttNames, AttBefore and AttAfter are separate serialized arrays, so equal lengths are not
    /// enforced.
    /// </summary>
    public UILabel[] AttNames;
    public UILabel[] AttBefore;
    public UILabel[] AttAfter;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
