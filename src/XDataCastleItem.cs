using UnityEngine;

/// <summary>
/// Holds an int id and two GameObjects, and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataCastleItem : MonoBehaviour
{
	/// <summary>
	/// 0 unless assigned.
	/// </summary>
	public int ItemId;

	public GameObject NameLabel;

	public GameObject TimeLabel;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
