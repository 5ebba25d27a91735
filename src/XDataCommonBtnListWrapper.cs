using UnityEngine;

/// <summary>
/// Holds two UIWidget references and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataCommonBtnListWrapper : MonoBehaviour
{
	public UIWidget Background;

	public UIWidget Button;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
