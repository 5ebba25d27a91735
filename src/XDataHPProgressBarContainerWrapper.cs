/*
 * Holds a UIAtlas and a ProgressBatItem GameObject set in the Inspector, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHPProgressBarContainerWrapper : MonoBehaviour
{
    public UIAtlas HpBarAtlas;
    public GameObject ProgressBatItem;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {

    }
}
