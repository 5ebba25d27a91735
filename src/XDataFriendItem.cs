using UnityEngine;

/// <summary>
/// Holds labels, sprites, button GameObjects and an int, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataFriendItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel Lv;

	public UILabel Vip;

	public UISprite HeadIcon;

	public UISprite ActiveIcon;

	public GameObject BtnSend;

	public GameObject BtnHasSent;

	public GameObject BtnGet;

	public GameObject BtnDel;

	/// <summary>
	/// 0 unless assigned.
	/// </summary>
	public int UserType;

	public GameObject Slave;

	public GameObject Enemy;

	/// <summary>
	/// The key is the runtime class name; Awake runs before Start.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
