/*
 * Keeps reward widget references plus an int-keyed GameObject map, and registers its GameObject
 * with CodeUpdateManager on Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class XDataActivityRewardItem : MonoBehaviour
{
	public GameObject RewardIcon;

	public GameObject RewardGrid;

	public GameObject GetRewardBtn;

	public GameObject HasGetRewardSign;

	public UILabel RewardDesc;

	/// <summary>
	/// Unity does not serialize Dictionary fields, so this map starts empty on each instance
	/// whatever the inspector shows.
	/// </summary>
	public Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
