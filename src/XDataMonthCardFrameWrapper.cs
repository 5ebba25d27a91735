/*
 * Holds Inspector-set reward and text widgets for a month card view and registers its GameObject
 * with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;
using System.Collections.Generic;

public class XDataMonthCardFrameWrapper : MonoBehaviour
{
    public GameObject RewardGrid;
    public GameObject RewardItem;
    /// <summary>
    /// Created empty for each instance; Unity does not serialize dictionaries, so its entries exist
    /// only at runtime.
    /// </summary>
    public Dictionary<long,GameObject> Objs=new Dictionary<long, GameObject>();
    public UILabel Title;
    public UILabel Desc;
    public GameObject Group;
    public UILabel EveryDayGet;
    public UILabel TotalGet;
    public UILabel Gift;
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
