/*
 * Holds Inspector-assigned GameObjects for a soldier's description, icon, stats, skills, costs and
 * name, plus Title and SkillName labels, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataSoldierInformationFrameWapper : MonoBehaviour
{
    public GameObject Desc;
    public GameObject Icon;
    public GameObject Level;
    public GameObject Attack;
    public GameObject AttackDistance;
    public GameObject Defense;

    /// <summary>
    /// Skills are fixed at two slots, each a pair of skill and description objects.
    /// </summary>
    public GameObject Skill1;
    public GameObject Skill1Desc;
    public GameObject Skill2;
    public GameObject Skill2Desc;
    public GameObject HP;
    public GameObject MK;
    public GameObject SpendTime;
    public GameObject SoldierRoot;

    public GameObject Population;
    public GameObject Gold;
    public GameObject FQ;
    public GameObject Name;

    public GameObject ShadowRoot;

    public UILabel Title;
    public UILabel SkillName;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
