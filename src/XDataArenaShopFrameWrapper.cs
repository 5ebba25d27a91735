/*
 * Holds a shop grid, an item template, labels, an icon and a dictionary of spawned item objects
 * keyed by int. Awake binds the type name and game object with CodeUpdateManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class XDataArenaShopFrameWrapper : MonoBehaviour
{
    public UIGrid GridBattleShop;
    public GameObject BattleShopItemGO;
    /// <summary>
    /// Unity does not serialize Dictionary, so this map is not shown in the inspector and starts
    /// empty on each instance; callers fill it.
    /// </summary>
    public Dictionary<int, GameObject> shopObjs = new Dictionary<int, GameObject>();
    public UILabel Score;
    public UILabel Title;
    public UISprite Icon;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }
}
