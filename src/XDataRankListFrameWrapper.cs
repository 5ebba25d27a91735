/*
 * Holds five root objects, four infinite list populators and an array of left-button selection
 * objects, and registers its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRankListFrameWrapper : MonoBehaviour {
	public GameObject Arena;
	public GameObject AllianceGo;
    public GameObject Alliance;
	public GameObject HeroPower;
	public GameObject GlobalPvP;

	public XDataInfiniteListPopulator ArenaPopulator;
	public XDataInfiniteListPopulator AlliancePopulator;
	public XDataInfiniteListPopulator HeroPowerPopulator;
	public XDataInfiniteListPopulator GlobalPvPPopulator;

	public GameObject[] LeftBtnSelected;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
