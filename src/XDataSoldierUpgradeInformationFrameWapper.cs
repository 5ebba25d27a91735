/*
 * Holds a Title label and GameObjects for a soldier's name, icon, level, stats and gold and time
 * costs, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataSoldierUpgradeInformationFrameWapper : MonoBehaviour
{
    public UILabel Title;

    public GameObject SoldierRoot;

    public GameObject Icon;

    public GameObject Name;

    public GameObject Level;

    /// <summary>
    /// Each stat has a plain field and a second one suffixed 2, set separately in the Inspector.
    /// </summary>
    public GameObject Attack;
    public GameObject Attack2;

    public GameObject Defense;
    public GameObject Defense2;

    public GameObject Hp;
    public GameObject Hp2;

    public GameObject FQ;
    public GameObject FQ2;

    public GameObject HJ;
    public GameObject HJ2;


    public GameObject SpendGold;
    public GameObject SpendTime;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
