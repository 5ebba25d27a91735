using UnityEngine;

/// <summary>
/// Holds labels, buttons, a sprite and five sprite arrays, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataBattleItem : MonoBehaviour
{
	public UILabel NoLabel;

	public UILabel LevelLabel;

	public UILabel NameLabel;

	public UILabel CreditLabel;

	public GameObject BattleBtn;

	public GameObject TimeBtn;

	public UILabel TimeLabel;

	public UILabel SweepLabel;

	public UISprite Back;

	/// <summary>
	/// These five arrays share names with those in XDataDispatchTroopsItem; each length is set
	/// separately in the inspector, so code reading them together needs matching sizes.
	/// </summary>
	public UISprite[] Frms;

	public UISprite[] ItemBks;

	public UISprite[] ItemIcons;

	public UISprite[] QuaIcons;

	public UISprite[] StarIcons;

	public GameObject SweepGroup;

	public UILabel Power;

	public GameObject PowerObj;

	public GameObject LayoutBtn;

	public GameObject RewardGroup;

	public UILabel ServerName;

	/// <summary>
	/// Registration uses the runtime class name; Awake runs once, before Start.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
