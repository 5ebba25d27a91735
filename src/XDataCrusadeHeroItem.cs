/*
 * Crusade hero item with a head icon, background and decoration sprites, a level label, two
 * progress bars, a death mask and a star sprite; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataCrusadeHeroItem : MonoBehaviour
{
    public UISprite Icon;//英雄头像
    //头像背景框
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite IconDecoration;

    public UILabel Level;

    //自相残杀 灵魂错位的副本 血量与战力展示
    public XDataProgressBarView hpProgress;
    public XDataProgressBarView energyProgress;

    //一些副本中的死亡的标志
    public GameObject Mask;
    public UISprite StarSprite;


    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
