using UnityEngine;

/// <summary>
/// Holds three GameObject references and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataCastleHero : MonoBehaviour
{
	public GameObject NameLabel;

	public GameObject LevelLabel;

	public GameObject Icon;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
