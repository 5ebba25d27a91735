using UnityEngine;

/// <summary>
/// Holds labels, a UIButton, a grid and an XDataVipRewardItem, and registers its GameObject with
/// CodeUpdateManager on Awake; OnButton is public for wiring.
/// </summary>
public class XDataDiscountItem : MonoBehaviour
{
	public UILabel TitleLabel;

	public UILabel MockPriceLabel;

	public UILabel PriceLabel;

	public UILabel ProgressLabel;

	public GameObject WithdrawnMarkObj;

	public UIButton FunctionButton;

	public UILabel FunctionTitleLabel;

	public UIGrid Grid;

	/// <summary>
	/// Typed component reference, so the inspector accepts only objects carrying
	/// XDataVipRewardItem.
	/// </summary>
	public XDataVipRewardItem XRewardItem;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}

	public void OnButton()
	{
	}
}
