/*
 * Keeps an Inspector-assigned Desc object and registers its GameObject with the CodeUpdateManager
 * singleton when Awake runs.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataMessageBoxFrameWrapper : MonoBehaviour
{

    public GameObject Desc;

    void Awake(){
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name,gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }
}
