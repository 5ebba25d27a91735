using UnityEngine;

/// <summary>
/// Holds sprites, labels, star GameObjects and four arrays of attribute objects and labels, and
/// registers its GameObject with CodeUpdateManager on Awake.
/// </summary>
public class XDataEquipUpgradeController : MonoBehaviour
{
	public UISprite Icon;

	public UISprite IconBackGound;

	public UISprite IconBackGoundTex;

	public UISprite IconDecoration;

	public UILabel EquipName;

	public UILabel MaxLevel;

	public GameObject Star;

	public GameObject StarParent;

	/// <summary>
	/// Atts and the three UILabel arrays below are sized independently in the inspector, so code
	/// indexing them together needs equal lengths.
	/// </summary>
	public GameObject[] Atts;

	public UILabel BeforeLevel;

	public UILabel AfterLevel;

	public UILabel Gold;

	public UILabel[] AttNames;

	public UILabel[] AttBefore;

	public UILabel[] AttAfter;

	private void Awake()
	{
		// Binds under GetType().Name, which excludes any namespace.
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
