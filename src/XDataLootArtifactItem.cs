/*
 * Extends XDataLotteryItem with an index, a gid, an indicator object and an artifact icon, and
 * binds under its own class name on wake.
 */
using LittleEmpire2.GameLogic;
using System;
using UnityEngine;

public class XDataLootArtifactItem : XDataLotteryItem
{
    public int Index;
    public int Gid;
    public GameObject indicator;
    public UISprite ArtIcon;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
