/*
 * Holds a GoldNum label and a DelayTime, 0 by default, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHarvestGoldNum : MonoBehaviour
{
    public UILabel GoldNum;
    public float DelayTime;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
