using UnityEngine;

/// <summary>
/// Holds a sprite and three labels, and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataFirstBuyDiamondItem : MonoBehaviour
{
	public UISprite Icon;

	public UILabel Name;

	public UILabel Money;

	public UILabel Diamond;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
