/*
 * Stores one GameObject reference and registers its own GameObject with CodeUpdateManager under
 * its runtime class name on Awake.
 */
using UnityEngine;

public class XDataActivityRewardItemBtnClk : MonoBehaviour
{
	public GameObject RewardItem;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
