/*
 * Holds a fight preparation panel: an infinite-list populator, arrays of selected runes, attribute
 * icons, names, descriptions, locks and add markers, four filter toggles, power and hero count
 * labels, model roots, a 3D camera, an indicator, a share button and a formation group. Awake
 * binds the GameObject by class name.
 */
using UnityEngine;

public class XDataFightHeroPrepareFrameWrapper : MonoBehaviour 
{
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;

    /// <summary>
    /// These six arrays are serialized separately, so their lengths are not kept in step with one
    /// another.
    /// </summary>
    public XDataLotteryItem[] SelectedRunes;
    public UISprite[] AttIcons;
    public UILabel[] AttName;
    public UILabel[] AttDesc;
    public GameObject[] Locks;
    public GameObject[] Adds;

    public UIToggle ToggleAll;
    public UIToggle ToggleAtk;
    public UIToggle ToggleDef;
    public UIToggle ToggleAssist;
    public UILabel TotalPower;
    public UILabel HeroCount;

    public GameObject[] ModelRoots;
    /// <summary>
    /// Camera3D is a separate Camera reference from any UI camera.
    /// </summary>
    public Camera Camera3D;
    public GameObject Indicator;
    public GameObject ShareBtn;

    public GameObject FormationGroup;


    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

    public void ToggleSwitchNotice()
    {

    }
}
