using UnityEngine;

/// <summary>
/// Holds many GameObject references plus two atlases, and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataBuildingItem : MonoBehaviour
{
	public GameObject BuildingRoot;

	public GameObject Count;

	public GameObject CountLabel;

	public GameObject DescLabel;

	public GameObject GoldIcon;

	public GameObject GoldLabel;

	public GameObject LockLabel;

	public GameObject TimeAttr;

	public GameObject TimeLabel;

	public GameObject nameLabel;

	public GameObject textureUI;

	/// <summary>
	/// Two separate atlases, so sprites drawn here can come from either.
	/// </summary>
	public UIAtlas CommonAtlas;

	public UIAtlas ItemAtlas;

	/// <summary>
	/// Registration uses GetType().Name, the class name without namespace.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
