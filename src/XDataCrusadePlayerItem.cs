/*
 * Crusade player row showing buff, level, name, time and alliance, with a hero grid and a hero
 * template. It keeps three dictionaries of carried warriors, heroes and friend heroes, and binds
 * with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using System.Collections.Generic;
using UnityEngine;

public class XDataCrusadePlayerItem : MonoBehaviour
{
    public UISprite buffIcon;

    public UILabel playerLevel;

    public UILabel playerName;

    public UILabel buffTotalTime;

    /// <summary>
    /// The field initializers create these dictionaries empty for each instance, before Awake runs.
    /// </summary>
    public Dictionary<int, int>  CarryedWarriors = new Dictionary<int, int>();
    //记录下 携带的英雄的GID list
    public Dictionary<long , int > CarryedHeros = new Dictionary<long , int>();
    public Dictionary<long, int>  CarryedFriendHeros = new Dictionary<long , int>();
    public UIGrid heroGrid;
    public GameObject heroItem;

    public UILabel allianceName;
    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
