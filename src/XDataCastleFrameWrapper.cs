/*
 * Exposes the castle frame's description, four grids and their four item templates, and the
 * return-warrior button, alongside three int-keyed object dictionaries. Awake binds the GameObject
 * to the CodeUpdateManager singleton under the class name.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataCastleFrameWrapper : MonoBehaviour
{
    #region Components
    public GameObject Desc;
    public GameObject GridHero;
    public GameObject GridSoldier;
    public GameObject GridScience;
    public GameObject GridItem;
    public GameObject CastleHero;
    public GameObject CastleSoldier;
    public GameObject CastleScience;
    public GameObject CastleItem;
    public GameObject ReturnWarriorButton;

    /// <summary>
    /// These three dictionaries are runtime-only, because Unity does not serialize Dictionary. Each
    /// starts empty whenever the component is created, and nothing here fills or clears them.
    /// </summary>
    public Dictionary<int, GameObject> SoldierObjs = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> ScienceObjs = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> ItemObjs = new Dictionary<int, GameObject>();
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
