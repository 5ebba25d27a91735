/*
 * Holds an icon, two sets of level, name and description labels, a needed hero level label, skill
 * stone widgets, a bar and a button, and registers its GameObject with the CodeUpdateManager
 * singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataSkillLevelUpFrameWrapper : MonoBehaviour
{
    public UISprite Icon1;
    public UILabel Lv1;
    public UILabel Name1;
    public UILabel Desc1;
    public UILabel Lv2;
    public UILabel Name2;
    public UILabel Desc2;
    public UILabel NeedHeroLevel;
    public UISprite SkillStone;
    public UILabel SkillStoneNum;
    public UILabel SkillStoneName;
    public GameObject StoneBar;
    public GameObject Button;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
