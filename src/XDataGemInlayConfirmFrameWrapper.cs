using UnityEngine;

/// <summary>
/// Holds a gem inlay confirmation: icon, background and attribute sprites, count, name, attribute
/// and level requirement labels, and inlay and back buttons. Awake binds the GameObject by class
/// name.
/// </summary>
public class XDataGemInlayConfirmFrameWrapper : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite BackTex;
    public UISprite BackGround;
    public UISprite AttIcon;
    public UILabel NumLabel;
    public UILabel Name;
    public UILabel Att;
    public UILabel LevelNeedDesc;
    public GameObject InlayButton;
    public GameObject BackButton;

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
