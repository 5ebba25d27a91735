using UnityEngine;

/// <summary>
/// Holds two matching sets of display references for an equipment evolve confirmation: icon,
/// background, texture and decoration sprites, a name label, a star parent with a star template,
/// and an attribute grid with its item template. Awake binds the GameObject to CodeUpdateManager by
/// class name.
/// </summary>
public class XDataEquipEvolveConfirmFrameWrapper : MonoBehaviour 
{
    public UISprite Icon;
    public UISprite IconBackGound;
    public UISprite IconBackGoundTex;
    public UISprite IconDecoration;
    public UILabel EquipName;
    public Transform StarParent;
    public UIGrid AttGrid;
    public GameObject AttItem;
    public GameObject Star;
    /// <summary>
    /// The fields ending in After repeat the set above one-for-one, so any change to one set should
    /// be made to the other as well.
    /// </summary>
    public UISprite IconAfter;
    public UISprite IconBackGoundAfter;
    public UISprite IconBackGoundTexAfter;
    public UISprite IconDecorationAfter;
    public UILabel EquipNameAfter;
    public Transform StarParentAfter;
    public UIGrid AttGridAfter;
    public GameObject AttItemAfter;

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
