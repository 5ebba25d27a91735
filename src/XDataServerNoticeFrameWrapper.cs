/*
 * Holds TempItem and Grid objects and registers its GameObject with the CodeUpdateManager
 * singleton on Awake; nothing else runs here.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataServerNoticeFrameWrapper : MonoBehaviour {
    public GameObject TempItem;
    public GameObject Grid;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start () {
	
    }
}
