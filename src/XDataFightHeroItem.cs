using UnityEngine;

/// <summary>
/// Holds an XDataLotteryItem, two mask GameObjects and two XDataProgressBarView references,
/// registering with CodeUpdateManager on Awake; it defines no Start.
/// </summary>
public class XDataFightHeroItem : MonoBehaviour
{
	public XDataLotteryItem HeroIcon;

	public GameObject SelectedMask;

	public GameObject DeadMask;

	/// <summary>
	/// Uses the same progress view type as XDataBattleHeroItem.
	/// </summary>
	public XDataProgressBarView hpProgress;

	public XDataProgressBarView energyProgress;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
}
