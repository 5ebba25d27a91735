using UnityEngine;

/// <summary>
/// Holds an int id and six GameObjects, and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataCastleSoldier : MonoBehaviour
{
	/// <summary>
	/// A plain int, 0 unless assigned in the inspector or by other code.
	/// </summary>
	public int SoldierId;

	public GameObject NameLabel;

	public GameObject LevelLabel;

	public GameObject NumLabel;

	public GameObject Icon;

	public GameObject LvIcon;

	public GameObject NumIcon;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
