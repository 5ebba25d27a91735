/*
 * Keeps Inspector-set grid and item objects and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRecruitmentListWapper : MonoBehaviour
{
    public GameObject  Grid;
    public GameObject  RecruitmentItemObj;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
