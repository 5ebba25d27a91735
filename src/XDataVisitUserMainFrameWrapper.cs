/*
 * Holds level, name, exp, head icon, BtnRescrue and Vip references, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataVisitUserMainFrameWrapper : MonoBehaviour
{
    public GameObject UserLevel;
    public GameObject Name;
    public GameObject Exp;
    public UISprite HeadIcon;
    public GameObject BtnRescrue;
    public UILabel Vip;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
