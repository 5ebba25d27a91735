using UnityEngine;

/// <summary>
/// Stores one GameObject reference and registers its own GameObject with CodeUpdateManager under
/// its class name on Awake.
/// </summary>
public class XDataBuyShopItemClk : MonoBehaviour
{
	public GameObject ShopItem;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
