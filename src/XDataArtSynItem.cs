/*
 * Extends XDataLotteryItem with an index, a box collider, a black mask sprite and an item-type
 * number, and binds under its own class name on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using System;
using UnityEngine;

public class XDataArtSynItem : XDataLotteryItem
{
    public int Index;
    public BoxCollider collider;
    public UISprite BlackMask;
    public int ShowItemType;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {
	    
	}
}
