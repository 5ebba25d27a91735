using UnityEngine;

/// <summary>
/// Holds labels and many sprite references, and registers its GameObject with CodeUpdateManager on
/// Awake.
/// </summary>
public class XDataComponentItem : MonoBehaviour
{
	public UILabel Name;

	public UILabel Desc;

	public UISprite EquipIcon;

	public UISprite EquipLevel;

	public UISprite EquipBack;

	/// <summary>
	/// Icon, Level and Back come in five numbered sets that mirror the Equip trio; as separate
	/// fields rather than arrays, they must be picked by name and cannot be indexed in a loop.
	/// </summary>
	public UISprite Icon1;

	public UISprite Level1;

	public UISprite Back1;

	public UISprite Icon2;

	public UISprite Level2;

	public UISprite Back2;

	public UISprite Icon3;

	public UISprite Level3;

	public UISprite Back3;

	public UISprite Icon4;

	public UISprite Level4;

	public UISprite Back4;

	public UISprite Icon5;

	public UISprite Level5;

	public UISprite Back5;

	/// <summary>
	/// Two group backgrounds, separate from the numbered sets.
	/// </summary>
	public UISprite GroupBack1;

	public UISprite GroupBack2;

	/// <summary>
	/// Binds under the runtime class name.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
