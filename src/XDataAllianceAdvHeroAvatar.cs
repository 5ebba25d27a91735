using UnityEngine;

/// <summary>
/// Extends the five avatar sprites seen in XDataAdventureHeroAvatar with two GameObjects and a
/// UIProgressBar, and registers with CodeUpdateManager on Awake.
/// </summary>
public class XDataAllianceAdvHeroAvatar : MonoBehaviour
{
	public UISprite AvatarIcon;

	public UISprite BgIcon;

	public UISprite BgFrame;

	public UISprite GradeIcon;

	public UISprite StarIcon;

	public GameObject DeadObj;

	public GameObject BossObj;

	public UIProgressBar HpProgress;

	private void Awake()
	{
		// Registration happens in Awake, so it precedes any Start call on this object.
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
