using UnityEngine;

/// <summary>
/// Holds an int id and two GameObjects, and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataCastleScience : MonoBehaviour
{
	/// <summary>
	/// Starts at 0 unless the inspector sets it.
	/// </summary>
	public int ScienceId;

	public GameObject NameLabel;

	public GameObject LevelLabel;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
