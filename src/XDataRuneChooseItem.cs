/*
 * Rune choice entry with a name label, attribute icon and description arrays, rune icon sprites, a
 * selected hint and star objects; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataRuneChooseItem : MonoBehaviour
{
    public UILabel RuneName;
    public UISprite[] AttIcons;
    public UILabel[] RuneAttDesc;

    public UISprite RuneIcon;
    public UISprite RuneIconBack;
    public UISprite RuneIconBackTex;

    public GameObject SelectedHint;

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
