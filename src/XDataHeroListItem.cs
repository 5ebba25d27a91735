/*
 * Holds the labels, sprites, equipment objects and experience bar widgets of one list entry, and
 * registers the GameObject with CodeUpdateManager during Awake.
 */
using UnityEngine;

public class XDataHeroListItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel Level;
    public UISprite TypeIcon;
    public UISprite UpIcon;
    public UISprite Icon;
    public UISprite IconBack;
    public UISprite Border;
    public UISprite PinZhi;
    public UISprite Star;
    public GameObject EquipObj;
    /// <summary>
    /// HeroEquips is an array sized in the inspector, separate from the single EquipObj reference
    /// above.
    /// </summary>
    public GameObject[] HeroEquips;
    public GameObject GOLevelUp;
    public GameObject GOExpItem;
    public GameObject GOFullExpFlag;
    public UISprite SpriteBarBg;
    public UISprite SpriteBar;
    public UILabel LabelUsedNumber;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
