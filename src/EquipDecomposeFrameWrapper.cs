/*
 * Holds the scene references for an equip decomposition screen: five slot objects, material icons,
 * a gold object and a material dictionary. Awake copies these from an XData companion component
 * when one is present. ReInitUI clears the dictionary and hides every icon.
 */
using UnityEngine;
using System.Collections.Generic;
using config;
using view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;

public class EquipDecomposeFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// A public constant set to 4.
	/// </summary>
	public const int MaterialSize = 4;
	
	public GameObject content;
	
	public GameObject Weapon;
	public GameObject Helmet;
	public GameObject Armor;
	public GameObject Decoration;
	public GameObject Gem;
	public Dictionary<int,int> MaterialDataDic = new Dictionary<int, int>();
	public GameObject[] Icons;
	public GameObject Gold;
	
	/// <summary>
	/// Pairs an item gid with a count.
	/// </summary>
	public class IconData
    {
        public int gid;
        public int count;
    }
    
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
    
    private void AddNewEquip(int gid)
    {
        
    }

	/// <summary>
	/// EquipDecomposeFrame calls it on every Active, after the bag list is rebuilt: the screen
	/// opens with no materials listed.
	/// </summary>
	void ReInitUI()
	{
		MaterialDataDic.Clear();
		// Icons may be null; when it is set, each icon in it must be non-null before SetActive is
		// called.
		if (Icons != null)
		{
			foreach (GameObject icon in Icons)
				icon.SetActive(false);
		}
	}
	

	void Awake()
	{
		// The XData copy runs in Awake, so ReInitUI works on the replaced dictionary and icons.
		XDataEquipDecomposeFrameWrapper data = gameObject.GetComponent<XDataEquipDecomposeFrameWrapper>();
		if (data != null)
		{
			enabled = data.enabled;
			content = data.content;
			
			Weapon = data.Weapon;
			Helmet = data.Helmet;
			Armor = data.Armor;
			Decoration = data.Decoration;
			Gem = data.Gem;
			MaterialDataDic = data.MaterialDataDic;
			Icons = data.Icons;
			Gold = data.Gold;
		}
		
	}
}
