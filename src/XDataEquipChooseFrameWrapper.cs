using UnityEngine;

/// <summary>
/// Holds a weapon grid and a suggestion grid, each with its own item template, plus the
/// current-equipment object and two text objects. Awake binds the GameObject to CodeUpdateManager
/// under its class name.
/// </summary>
public class XDataEquipChooseFrameWrapper : MonoBehaviour 
{
    public GameObject WeaponGrid;
    public GameObject TemplateItem;
    public GameObject SuggestGrid;
    public GameObject SuggestItem;
    public GameObject MyEquip;
    public GameObject NoCurrentEquipText;
    public GameObject SuggsetEquipText;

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
