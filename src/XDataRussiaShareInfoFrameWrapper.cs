/*
 * Holds text labels plus reward icon and grid objects, registering its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using UnityEngine;

public class XDataRussiaShareInfoFrameWrapper : MonoBehaviour
{
	public UILabel Title;
	public UILabel Desc;
	public GameObject RewardIcon;
	public GameObject RewardGrid;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
