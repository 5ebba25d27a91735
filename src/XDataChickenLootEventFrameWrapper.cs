/*
 * Holds the chicken loot event frame's player and chicken labels, hero and reward grids with their
 * templates, title, and the separate win and lose objects. Awake binds it to the CodeUpdateManager
 * singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataChickenLootEventFrameWrapper : MonoBehaviour
{
    #region Components
    public UILabel PlayerName;
    public UILabel PlayerLevel;
    public UILabel ChickenName;
    public UILabel LeftTime;
    public UIGrid MyHeroGrid;
    public GameObject HeroItem;
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public UILabel Title;
    /// <summary>
    /// WinObject and LoseObject are independent references, and nothing here keeps only one of them
    /// active.
    /// </summary>
    public GameObject WinObject;
    public GameObject LoseObject;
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
