/*
 * Holds the buy-one and buy-ten labels and registers its GameObject with the CodeUpdateManager
 * singleton when Awake runs.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataScoreLotteryFrameWrapper : MonoBehaviour
{
	public UILabel BuyOneLabel;
	public UILabel BuyTenLabel;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
