using UnityEngine;

/// <summary>
/// Has no fields; Awake only registers its GameObject with CodeUpdateManager.
/// </summary>
public class XDataArtifactEnhanceSelectedItem : MonoBehaviour
{
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
