/*
 * Keeps Inspector-set grid, item and refresh button objects, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;


public class XDataResourceRobFrameWrapper : MonoBehaviour
{
	public GameObject RobGrid;
	public GameObject RobItem;
	public GameObject RefreshBtn;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
