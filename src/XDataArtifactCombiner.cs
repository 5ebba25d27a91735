using UnityEngine;

/// <summary>
/// Holds sprites, a label, GameObjects and a BoxCollider, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataArtifactCombiner : MonoBehaviour
{
	public UISprite MainArtifact;

	public UISprite BackGround;

	public UILabel ArtifactName;

	public GameObject Fragment;

	public GameObject ArtifactItem;

	/// <summary>
	/// This public field named collider hides the inherited Component.collider member in Unity
	/// versions that still define it.
	/// </summary>
	public BoxCollider collider;

	public GameObject GoToInstanceButton;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
