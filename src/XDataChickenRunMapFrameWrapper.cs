/*
 * Holds the chicken run map's three path Transform arrays, its hint roots, map root, event
 * template and info labels. In Awake it registers its GameObject with the CodeUpdateManager
 * singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataChickenRunMapFrameWrapper : MonoBehaviour
{
    #region Components
    /// <summary>
    /// The element order and count of each of the up, middle and down arrays come from the
    /// Inspector, so an array can be empty or differ in length from the others.
    /// </summary>
    public Transform[] Path_Up;
    public Transform[] Path_Middle;
    public Transform[] Path_Down;
    public GameObject PowerArrow_Root;
    public GameObject AttackHint_Root;
    public GameObject MapRoot;
    public GameObject EventTemplate;
    public UILabel OpenTimeDesc;
    public UILabel LeftLootCount;
    public UILabel PathDesc;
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
