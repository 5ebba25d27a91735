/*
 * Holds grid, item, name, use-time, description, icon, cost and buy-number objects, and registers
 * its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataShopFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject ShopItemObj;
	public GameObject Name;
	public GameObject UseTime;
	public GameObject Desc;
	public GameObject Icon;
	public GameObject Cost;
	public GameObject BuyNum;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
