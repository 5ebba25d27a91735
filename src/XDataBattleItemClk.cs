using UnityEngine;

/// <summary>
/// Stores one GameObject reference and registers its own GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataBattleItemClk : MonoBehaviour
{
	public GameObject BattleItem;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
