/*
 * Holds inspector-assigned labels, sprites and button objects for one entry, and on Awake
 * registers its GameObject with the CodeUpdateManager singleton under its runtime class name.
 */
using UnityEngine;

public class XDataFriendToWarItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel Lv;
    public UILabel Vip;
    public UILabel PowerRank;
    public UISprite HeroIcon;
    public UISprite HeadBack;
    public UISprite Border;
    public UISprite PinZhi;
    public UISprite Star;
    public GameObject Sel;
    public GameObject BtnHasSent;
    public GameObject BtnGet;
    public GameObject BtnDel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
