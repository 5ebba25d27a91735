/*
 * Holds a scroll view and a grid object; Awake passes the type name and GameObject to
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataGlyphAllViewhWapper : MonoBehaviour
{
	public UIScrollView scroll;
	public GameObject GridGo;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
