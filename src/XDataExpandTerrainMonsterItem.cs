using UnityEngine;

/// <summary>
/// Holds three sprites and a label, and registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataExpandTerrainMonsterItem : MonoBehaviour
{
	public UISprite Icon;

	public UISprite Head;

	public UISprite Win;

	public UILabel NeedLevel;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
