/*
 * Holds inspector-set labels, sprites and GameObjects, and registers its GameObject with
 * CodeUpdateManager when Awake runs.
 */
using UnityEngine;

public class XDataActivityShopItem : MonoBehaviour
{
	public GameObject ClickIcon;

	public UILabel Desc;

	public UILabel LeftBuyTimes;

	public UILabel labelItemCost;

	public GameObject nameLabel;

	public GameObject textureUI;

	public UISprite BackIcon;

	public UISprite FrmIcon;

	public UILabel LabelItemCount;

	/// <summary>
	/// GetType().Name is the runtime class name without namespace, so a derived class would
	/// register under its own name.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
