/*
 * Holds before-and-after label pairs, a hero root and a new-skill display for a hero evolve
 * confirm frame. Awake passes the type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroEvolveConformWapper : MonoBehaviour
{
	/// <summary>
	/// Most values come in pairs: X and X2, Name and NameAfter, Upgrade and UpgradeAfter.
	/// </summary>
	public UILabel Atk;

	public UILabel Atk2;
	public UILabel Def;
	public UILabel Def2;
	public UILabel Fq;
	public UILabel Fq2;
	public GameObject HeroRoot;
	public UILabel Hp;
	public UILabel Hp2;
	public UILabel Mk;
	public UILabel Mk2;
	public UILabel Name;
	public UILabel NameAfter;
	public UILabel Upgrade;
	public UILabel UpgradeAfter;
    /// <summary>
    /// Three label arrays, each indexed in the order set in the inspector. Nothing in this class
    /// keeps their lengths equal.
    /// </summary>
    public UILabel[] Names;
    public UILabel[] OpenSkillNames;
    public UILabel[] OpenUpgrades;

    public UILabel newSkillHeroName;
    public UILabel newSkillUpgrade;
    public UILabel newSkillDesc;
    public UISprite newSkillIcon;
	
	public UILabel AddSkillPoint;
	
	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
