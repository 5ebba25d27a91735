/*
 * Holds the grids, item templates, description and hero back object of the head-change screen. In
 * Awake it binds its GameObject to the CodeUpdateManager singleton under its class name.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataChangeHeadWrapper : MonoBehaviour
{
    #region Components
    public GameObject Grid;
    public GameObject HeadItemObj;
    public GameObject Desc;
    public GameObject HeroGrid;
    public GameObject HeroBack;
    public GameObject HeroHeadItemObj;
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
