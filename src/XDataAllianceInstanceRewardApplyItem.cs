using UnityEngine;

/// <summary>
/// Holds two labels, a sprite and a UIGrid, and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataAllianceInstanceRewardApplyItem : MonoBehaviour
{
	public UILabel Lv;

	public UILabel Name;

	public UISprite Icon;

	public UIGrid Rank;

	private void Start()
	{
	}

	/// <summary>
	/// Unity calls Awake before Start regardless of their order in the source.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
}
