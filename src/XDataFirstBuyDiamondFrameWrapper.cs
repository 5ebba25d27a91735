/*
 * Holds a first-purchase panel: an item grid and template, a reward grid and template, a reward
 * button, and two int-keyed runtime dictionaries of GameObjects. Awake binds the GameObject by
 * class name.
 */
using System.Collections.Generic;
using UnityEngine;

public class XDataFirstBuyDiamondFrameWrapper : MonoBehaviour 
{
    public GameObject Grid;
    public GameObject ItemObj;
    public GameObject RewardGrid;
    public GameObject RewardItem;
    public GameObject GetRewardBtn;

    /// <summary>
    /// Unity does not serialize dictionaries, so Objs and RewardObjs start empty on each instance.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();
    public System.Collections.Generic.Dictionary<int, GameObject> RewardObjs = new Dictionary<int, GameObject>();

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	
	}
}
