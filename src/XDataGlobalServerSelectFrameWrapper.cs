/*
 * Exposes inspector-set references for a server-select frame: two labels plus the RecentTitle,
 * populator, ServerGrid and ServerItem objects. Awake passes the type name and GameObject to
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataGlobalServerSelectFrameWrapper : MonoBehaviour
{
	public UILabel LastServer;
	public UILabel LastTimeZone;
	public GameObject RecentTitle;
	public GameObject ServerPoplator;
	public GameObject TimeZonePoplator;
	public GameObject ServerGrid;
	public GameObject ServerItem;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	//程序部分
	// Use this for initialization
	void Start()
	{
	}
}
