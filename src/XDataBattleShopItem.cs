using UnityEngine;

/// <summary>
/// Holds sprites, labels, a UIButton and several GameObjects, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataBattleShopItem : MonoBehaviour
{
	public UISprite SpriteIcon;

	public UISprite SpriteIconFrame;

	public UISprite SpriteIconFrameBg;

	public UILabel LabelItemNum;

	public UILabel LabelDescription;

	public UILabel LabelItemName;

	public UILabel LabelAlreadyNum;

	public UILabel LabelNeedNum;

	public GameObject HeroLevel;

	public UILabel LabelHeroLevel;

	public UILabel LabelHL;

	public UISprite CoinIcon;

	public GameObject GOShowExchangeCount;

	/// <summary>
	/// Typed as UIButton rather than GameObject, so callers reach the NGUI button component
	/// directly.
	/// </summary>
	public UIButton ButtonExchange;

	public GameObject ArtSide;

	public GameObject SoulIcon;

	public GameObject CanInLay;

	public GameObject Bought;

	/// <summary>
	/// Binds under the runtime class name; derived classes would bind under their own.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
