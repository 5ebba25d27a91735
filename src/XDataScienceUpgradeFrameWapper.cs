/*
 * Keeps grid, item, Desc and SpendTime objects set in the Inspector, registering its GameObject
 * with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataScienceUpgradeFrameWapper : MonoBehaviour
{
    public GameObject Grid;
	public GameObject ScienceUpgradeItemObj;
	public GameObject Desc;
	public GameObject SpendTime;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
