/*
 * Holds a list populator and five toggles and registers its GameObject with the CodeUpdateManager
 * singleton on Awake.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRuneFrameWrapper : MonoBehaviour
{
	public XDataInfiniteListPopulator listPopulator;

	public UIToggle ToggleAtk;
	public UIToggle ToggleDef;
	public UIToggle ToggleAp;
	public UIToggle ToggleMagicArmor;
	public UIToggle ToggleHp;
   
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Empty body, so any call to it has no effect.
	/// </summary>
	public void ToggleSwitchNotice()
	{ 
	}
}
