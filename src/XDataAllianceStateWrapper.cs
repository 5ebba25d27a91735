using UnityEngine;

/// <summary>
/// Holds one sprite reference and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataAllianceStateWrapper : MonoBehaviour
{
	public UISprite Icon;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
