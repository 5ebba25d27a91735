using UnityEngine;

/// <summary>
/// Holds an inspector-sized GameObject array and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataEquipItemContainer : MonoBehaviour
{
	public GameObject[] Items;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
