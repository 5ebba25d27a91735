using UnityEngine;

/// <summary>
/// Stores one GameObject reference and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataDragRotate : MonoBehaviour
{
	public GameObject notifyObject;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
