/*
 * Holds an equipment decompose panel with one object for each equipment kind and gem, an icon
 * array and a gold object. It also carries a runtime dictionary of int pairs and a size constant.
 * Awake binds the GameObject by class name.
 */
using System.Collections.Generic;
using UnityEngine;

public class XDataEquipDecomposeFrameWrapper : MonoBehaviour 
{
    /// <summary>
    /// As a const, 4 is compiled into every reader, so changing it requires rebuilding the code
    /// that uses it.
    /// </summary>
    public const int MaterialSize = 4;

    /// <summary>
    /// Unity does not serialize Dictionary fields, so each instance starts with the empty
    /// dictionary from this initializer.
    /// </summary>
    public Dictionary<int, int> MaterialDataDic = new Dictionary<int, int>();

    public GameObject content;
    public GameObject Weapon;
    public GameObject Helmet;
    public GameObject Armor;
    public GameObject Decoration;
    public GameObject Gem;
    public GameObject[] Icons;
    public GameObject Gold;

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
