using UnityEngine;

/// <summary>
/// Holds labels, sprites and button GameObjects, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataChickenRunFriendItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel Lv;

	public UILabel Vip;

	public UILabel PowerRank;

	public UISprite HeroIcon;

	public UISprite HeadBack;

	public UISprite Border;

	/// <summary>
	/// PinZhi is used as named.
	/// </summary>
	public UISprite PinZhi;

	public UISprite Star;

	public GameObject Sel;

	public GameObject BtnHasSent;

	public GameObject BtnGet;

	public GameObject BtnDel;

	/// <summary>
	/// Awake runs once per instance, before Start, and passes the runtime class name.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
