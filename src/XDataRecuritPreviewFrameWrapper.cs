/*
 * Holds two toggles, two reward grids with a single reward item object, and two infinite list
 * populators, registering its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRecuritPreviewFrameWrapper : MonoBehaviour
{
    public UIToggle Small;
    public UIToggle Large;
    public GameObject RewardGrid;
	public GameObject RewardGrid2;
	public GameObject RewardItem;
	public XDataInfiniteListPopulator listPopulator1;
	public XDataInfiniteListPopulator listPopulator2;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
