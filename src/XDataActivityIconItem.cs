/*
 * Holds widget references and an int set in the inspector, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using UnityEngine;

public class XDataActivityIconItem : MonoBehaviour
{
	public UILabel Name;

	public UISprite Icon;

	public GameObject Sel;

	/// <summary>
	/// A plain int field, so it is 0 unless the inspector or other code sets it.
	/// </summary>
	public int ActivityType;

	public GameObject Indicator;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
