/*
 * Holds an equipment fragment grid, its item template and an empty-state description, plus two
 * int-keyed runtime dictionaries. Awake binds the GameObject by class name.
 */
using System.Collections.Generic;
using UnityEngine;

public class XDataEquipFragmentFrameWrapper : MonoBehaviour 
{
    public UIGrid Grid;
    public GameObject GOItem;
    public GameObject NoEquipDesc;

    /// <summary>
    /// Unity does not serialize these dictionaries, so they start empty on each instance; both use
    /// int keys.
    /// </summary>
    public Dictionary<int, GameObject> fragGODic = new Dictionary<int, GameObject>();
    public Dictionary<int, int> fragNumberDic = new Dictionary<int, int>();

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
