/*
 * Abyss level button exposing elite, boss, normal and non-boss groups, star sprites, a
 * current-level marker and two glow objects, all set in the Inspector. It binds with the
 * CodeUpdateManager singleton on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataAbyssLevelBtn : MonoBehaviour
{
    public UnityEngine.GameObject EliteLevelGroup;
    public UnityEngine.GameObject BossLevelGroup;
    public UnityEngine.GameObject NormalLevelGroup;
    public UnityEngine.GameObject NonBossLevelGroup;


    public UILabel IndexLabel;
    /// <summary>
    /// The array length is set in the Inspector, with one sprite per star.
    /// </summary>
    public UISprite[] Stars;
    public UnityEngine.GameObject CurrentLevelIndicatorObj;

    public UnityEngine.GameObject NonBossGlowObj;
    public UnityEngine.GameObject BossGlowObj;
    /// <summary>
    /// 用来区分未通关关卡和通关关卡
    /// </summary>
    public UISprite DotSprite;
    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

    }
}
