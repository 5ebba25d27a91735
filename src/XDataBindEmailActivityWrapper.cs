using UnityEngine;

/// <summary>
/// Holds four labels and two button GameObjects, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataBindEmailActivityWrapper : MonoBehaviour
{
	public UILabel RegisterDesc;

	public UILabel BindDesc;

	public UILabel RegisterButtonText;

	public UILabel BindButtonText;

	public GameObject RegisterButton;

	public GameObject BindButton;

	/// <summary>
	/// Awake runs once per instance, before Start.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
