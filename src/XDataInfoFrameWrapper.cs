/*
 * Holds a single content label; Awake passes the type name to CodeUpdateManager.
 */
using UnityEngine;

public class XDataInfoFrameWrapper : MonoBehaviour
{
	public UILabel ContentLabel;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
