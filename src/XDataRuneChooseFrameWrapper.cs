/*
 * Holds a list populator, arrays of selected runes and locks, and five stat toggles, and registers
 * its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRuneChooseFrameWrapper : MonoBehaviour
{
    public XDataInfiniteListPopulator listPopulator;
    public XDataRuneChooseItem[] SelectedRunes;
    public GameObject[] Locks;

	public UIToggle ToggleAtk;
	public UIToggle ToggleDef;
	public UIToggle ToggleAp;
	public UIToggle ToggleMagicArmor;
	public UIToggle ToggleHp;
	/// <summary>
	/// Public but empty, so anything wired to it does nothing.
	/// </summary>
	public void ToggleSwitchNotice()
	{ 
	}
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
