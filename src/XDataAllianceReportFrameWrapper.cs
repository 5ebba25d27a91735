/*
 * Holds an item template and a populator from the inspector, binds with CodeUpdateManager in
 * Awake, and exposes an empty close handler.
 */
using UnityEngine;

public class XDataAllianceReportFrameWrapper : MonoBehaviour
{
    public GameObject ItemObj;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator Populator;
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Empty body: calling it changes nothing in this class.
    /// </summary>
    public void OnCloseBtn() { }
}
