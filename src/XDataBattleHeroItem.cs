using UnityEngine;

/// <summary>
/// Holds sprites, GameObjects and two XDataProgressBarView references, and registers its GameObject
/// with CodeUpdateManager on Awake.
/// </summary>
public class XDataBattleHeroItem : MonoBehaviour
{
	public UISprite HeadIcon;

	public UISprite LevelIcon;

	public UISprite BackIcon;

	public UISprite SelIcon;

	public UISprite Back2Icon;

	public GameObject DeadMask;

	public GameObject AddIconObj;

	/// <summary>
	/// Typed to the XDataProgressBarView component, so the inspector accepts only objects carrying
	/// that component; energyProgress follows the same rule.
	/// </summary>
	public XDataProgressBarView hpProgress;

	public XDataProgressBarView energyProgress;

	public GameObject Indicator;

	/// <summary>
	/// Quility is the field's name as used by the rest of the code.
	/// </summary>
	public UISprite Quility;

	public UISprite Star;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
