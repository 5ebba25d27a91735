/*
 * Groups Inspector-set buttons, labels and sprite arrays for a player interaction view and
 * registers its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataPlayerInteractionFrameWrapper : MonoBehaviour
{
    public GameObject NameLabel;
    public GameObject BtnDelete;
    public GameObject BtnVisit;
    public GameObject BtnFriend;
    public GameObject BtnMail;
    
    public UILabel FriendLabel;

    /// <summary>
    /// Array sizes come from the Inspector and go unchecked here, so code indexing several of these
    /// arrays with one counter needs them equally long.
    /// </summary>
    public UISprite[] Frms;
    public UISprite[] ItemBks;
    public UISprite[] ItemIcons;
    public UISprite[] QuaIcons;
    public UISprite[] StarIcons;
    public UILabel[] HeroLv;

    public UILabel Power;
    public UILabel Lv;
    public UILabel Alliance;

    public UISprite HeadIcon;
    
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
