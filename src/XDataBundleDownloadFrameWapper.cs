/*
 * Holds the bundle download frame's progress bar objects, the total info label and the description
 * label, and registers its GameObject with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataBundleDownloadFrameWapper : MonoBehaviour
{
    public GameObject Progress;
    public GameObject Total;
    public GameObject Now;
    public UILabel totalInfo;
    public UILabel Desc;
    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
