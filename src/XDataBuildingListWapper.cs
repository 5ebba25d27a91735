/*
 * Holds the building list screen's grid, item template and three tab objects for other code to
 * read. On Awake it registers its GameObject with the CodeUpdateManager singleton under its class
 * name.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
public class XDataBuildingListWapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject BuildingItemObj;
    public GameObject TabBase;
    public GameObject TabBarrack;
    public GameObject TabOrnament;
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
