/*
 * Rune entry with an array of hero XDataLotteryItem views and an array of inactive masks. It also
 * has rune name, icon and active-mask fields, attribute icons and descriptions, and star objects,
 * and binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataRuneItem : MonoBehaviour
{
    public XDataLotteryItem[] HeroList;
    public GameObject[] HeroUnActiceMask;

    public UILabel RuneName;
    public UISprite RuneIcon;
    public UISprite RuneIconBack;
    public UISprite RuneAcitveMask;
  
    public UISprite[] AttIcons;
    public UILabel[] AttDesc;

    //符文品阶暂时用星星控制
    public GameObject starParent;
    public GameObject star;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
