/*
 * Holds the icon, frame, text, cost and marker widgets of one shop entry, along with two integer
 * constants, and binds the GameObject to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataMysteryShopItem : MonoBehaviour
{
    /// <summary>
    /// Constants are compiled into the code that uses them and are not serialized, so changing
    /// either value needs a rebuild of every caller.
    /// </summary>
    public const int NumberBuy = 1;
    public const int NumberNotBuy = 0;
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UILabel LabelItemNum;
    public UILabel LabelDescription;
    public UILabel LabelItemName;
    public UILabel LabelAlreadyNum;
    public UILabel LabelNeedNum;
    public UIButton ButtonExchange;
    public UnityEngine.GameObject SoulIcon;
    public UnityEngine.GameObject FragIcon;
    public UnityEngine.GameObject ArtSide;
    public UISprite CostIcon;
	public UnityEngine.GameObject CanInLay;
	public UnityEngine.GameObject Bought;
    public UISprite SpecialGlyphBoard;
    public UISprite SpecialGlyphIcon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
