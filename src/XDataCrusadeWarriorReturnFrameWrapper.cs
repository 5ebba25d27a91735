/*
 * Holds the crusade warrior return frame's two warrior grids, gold label, hint objects, title,
 * warrior template and main description. In Awake it binds to the CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCrusadeWarriorReturnFrameWrapper : MonoBehaviour
{
    #region Components
    /// <summary>
    /// The two grids are separate UIGrid components, one for warriors sent back and one for
    /// warriors converted to gold.
    /// </summary>
    public UIGrid BackWarriorsGrid;
    public UIGrid ToGoldWarriorsGrid;
    public UILabel GoldNum;
    public GameObject NoReturnSoldiersDesc;
    public GameObject NosoldSoldiersDesc;
    public GameObject SecondTitle;
    public GameObject TempWarriorItem;
    public UILabel MainDesc;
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
