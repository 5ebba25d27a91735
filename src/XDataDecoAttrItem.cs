using UnityEngine;

/// <summary>
/// Holds a name label and a value label, and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataDecoAttrItem : MonoBehaviour
{
	public UILabel AttrNameLabel;

	public UILabel AttrValueLabel;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
