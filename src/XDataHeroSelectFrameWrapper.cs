/*
 * Declares no fields; Awake passes the type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroSelectFrameWrapper : MonoBehaviour
{
	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
