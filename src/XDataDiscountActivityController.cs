/*
 * Holds a scroll view, grid, list populator, an XDataDiscountItem and a countdown label, and
 * registers with CodeUpdateManager on Awake; OnClose is public for wiring.
 */
using LittleEmpire2.Base.InfiniteList;
using UnityEngine;

public class XDataDiscountActivityController : MonoBehaviour
{
	public UIScrollView ScrollView;

	public UIGrid Grid;

	public XDataInfiniteListPopulator XListPopulator;

	/// <summary>
	/// Points at the XDataDiscountItem component defined alongside, which in turn holds an
	/// XDataVipRewardItem.
	/// </summary>
	public XDataDiscountItem XDiscountItem;

	public UILabel CountdownTimeLabel;

	/// <summary>
	/// Awake runs before Start on each instance.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}

	public void OnClose()
	{
	}
}
