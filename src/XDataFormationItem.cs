using UnityEngine;

/// <summary>
/// Holds two GameObjects and a label, and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataFormationItem : MonoBehaviour
{
	public GameObject Icon;

	public GameObject AddSprite;

	public UILabel FormationName;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
