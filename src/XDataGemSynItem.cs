/*
 * Gem synthesis entry with icon and background sprites, a number label, a guide object and a
 * fragment object; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataGemSynItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite BackTex;
    public UISprite BackGround;
    public UILabel Num;
    //是否要开启新手引导。
    public GameObject GuideObject;

    public GameObject Fragment;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
