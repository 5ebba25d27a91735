/*
 * Keeps a sign count label with grid and item objects and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataSignRewardFrameWrapper : MonoBehaviour
{
    public UILabel SignCount;
    public GameObject Grid;
    public GameObject SignItem;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
