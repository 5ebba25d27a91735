/*
 * Holds the crusade reward frame's item template and grid, and binds its GameObject to the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCrusadeRewardFrameWrapper : MonoBehaviour
{
    #region Components
    public GameObject rewardTemplateItem; 
    public UIGrid rewardGrid;

    #endregion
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
