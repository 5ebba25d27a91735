using UnityEngine;

/// <summary>
/// Holds four atlases, sprites, GameObjects, a label and a bool flag, and registers its GameObject
/// with CodeUpdateManager on Awake.
/// </summary>
public class XDataBattleResultItem : MonoBehaviour
{
	/// <summary>
	/// Atlas references are serialized assets, so each prefab instance can point at different
	/// atlases.
	/// </summary>
	public UIAtlas HeadAtlas;

	public UIAtlas RalrorexAtlas;

	public UIAtlas IconAtlas;

	public UIAtlas ArtifactAtlas;

	public UILabel NumberLabel;

	public UISprite Icon;

	public UISprite IconBackGoundTex;

	public UISprite IconBackGound;

	public GameObject SoulIcon;

	public GameObject EquipIcon;

	public GameObject ArtfactOutLine;

	public GameObject Star;

	public GameObject StarParent;

	/// <summary>
	/// Defaults to false unless the inspector or other code sets it.
	/// </summary>
	public bool DontShowNumWithName;

	public GameObject UsableIndicator;

	/// <summary>
	/// The Glyphspe sprites form a separate board, icon and quality group.
	/// </summary>
	public UISprite GlyphspeBoard;

	public UISprite GlyphspeIcon;

	public UISprite GlyphspeQuality;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
