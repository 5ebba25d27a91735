using UnityEngine;

/// <summary>
/// Stores one GameObject reference and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataFriendItemGet : MonoBehaviour
{
	public GameObject Item;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
