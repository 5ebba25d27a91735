using UnityEngine;

/// <summary>
/// Registers its GameObject with CodeUpdateManager on Awake and declares two private methods that
/// each take one string.
/// </summary>
public class XDataFBImplForiOSCallBack : MonoBehaviour
{
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}

	private void FBImplForiOSLogin(string token)
	{
	}

	private void FBImplForiOSFeed(string result)
	{
	}
}
