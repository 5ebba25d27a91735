using UnityEngine;

/// <summary>
/// Holds labels, a sprite and several GameObjects, and registers its GameObject with
/// CodeUpdateManager on Awake; OnConfirm is public so it can be wired as a callback.
/// </summary>
public class XDataAllianceAdvAllocMemberItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel Lv;

	public GameObject HeroIcon;

	public UISprite Icon;

	public GameObject ButtonObj;

	public GameObject TitleObj;

	public GameObject Title2Obj;

	private void Awake()
	{
		// The key passed is the runtime type name, not a string fixed in this class.
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}

	public void OnConfirm()
	{
	}
}
