using UnityEngine;

/// <summary>
/// Holds a sprite, labels and two GameObjects, and registers its GameObject with CodeUpdateManager
/// on Awake.
/// </summary>
public class XDataBuyDiamondItem : MonoBehaviour
{
	/// <summary>
	/// Mirrors XDataFirstBuyDiamondItem's four widgets, adding HotFlag and Info.
	/// </summary>
	public UISprite Icon;

	public UILabel Name;

	public UILabel Money;

	public UILabel Diamond;

	public GameObject HotFlag;

	public GameObject Info;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
