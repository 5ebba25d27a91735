using UnityEngine;

/// <summary>
/// Holds labels, a GameObject and five sprite arrays, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataDispatchTroopsItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel LeftTime;

	public UILabel Reward;

	public UILabel BtnText;

	public GameObject LeftTimeGroup;

	/// <summary>
	/// Same array names as in XDataBattleItem; each length is set in the inspector on its own.
	/// </summary>
	public UISprite[] Frms;

	public UISprite[] ItemBks;

	public UISprite[] ItemIcons;

	public UISprite[] QuaIcons;

	public UISprite[] StarIcons;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
