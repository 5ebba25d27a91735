using UnityEngine;

/// <summary>
/// Holds a UIGrid, labels and a sprite, and registers its GameObject with CodeUpdateManager on
/// Awake using its runtime class name.
/// </summary>
public class XDataAllianceAdventureDamageItem : MonoBehaviour
{
	public UIGrid Rank;

	public UILabel Damage;

	public UILabel Name;

	public UILabel LvNum;

	public UISprite HeroIcon;

	public UILabel AllianceName;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
