/*
 * Keeps five sprite references and registers its GameObject with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataAdventureHeroAvatar : MonoBehaviour
{
	public UISprite AvatarIcon;

	public UISprite BgIcon;

	public UISprite BgFrame;

	public UISprite GradeIcon;

	public UISprite StarIcon;

	/// <summary>
	/// Awake runs once per instance, before Start.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
