using UnityEngine;

/// <summary>
/// Holds a typed array of XDataFriendItem components and registers its GameObject with
/// CodeUpdateManager on Awake.
/// </summary>
public class XDataFriendItemGroup : MonoBehaviour
{
	public XDataFriendItem[] Items;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
