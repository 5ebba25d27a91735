/*
 * Keeps an XDataLotteryItem reference, name and description labels and a button object,
 * registering its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataScrollShowInfoFrameWapper : MonoBehaviour {
    public XDataLotteryItem script;
    public UILabel name;
    public UILabel desc;
    public GameObject GoToSynButton;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    // Use this for initialization
    void Start () {
    
    }
}
