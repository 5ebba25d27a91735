/*
 * Holds eight button GameObjects and a UIPanel assigned in the Inspector, and on Awake binds with
 * the CodeUpdateManager singleton.
 */
using UnityEngine;

public class XDataBuildingMenuSelectAnimiTween : MonoBehaviour
{
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject Btn5;
    public GameObject Btn6;
    public GameObject Btn7;
    public GameObject Btn8;

    public UIPanel Panel;

    // Use this for initialization
    void Awake()
    {
        // Awake runs once per instance, before Start.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
