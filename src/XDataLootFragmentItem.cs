/*
 * Extends XDataLotteryItem with an index, a box collider and a black mask sprite, and binds under
 * its own class name on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using System;
using UnityEngine;

public class XDataLootFragmentItem : XDataLotteryItem
{
    public int Index;
    public BoxCollider collider;
    public UISprite BlackMask;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
