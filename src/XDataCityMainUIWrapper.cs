/*
 * Holds the city main UI's box item template and grid, and registers its GameObject with the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataCityMainUIWrapper : MonoBehaviour
{
    #region Components
    public GameObject BoxItemObj;
    public GameObject Grid;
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
