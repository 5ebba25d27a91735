/*
 * Keeps a list populator and rune name label and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.Base.InfiniteList;
using UnityEngine;

public class XDataRuneInfomationFrameWrapper : MonoBehaviour
{

	public XDataInfiniteListPopulator listPopulator;
	public UILabel RuneName;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
