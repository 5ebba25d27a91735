/*
 * Declares no fields; its only work is Awake passing the type name and GameObject to
 * CodeUpdateManager's bind.
 */
using UnityEngine;

public class XDataGoToEvaluateGUIFrameWrapper : MonoBehaviour
{


	// Use this for initialization
	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
