using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a list of NGUI EventDelegate callbacks and registers its GameObject with CodeUpdateManager
/// on Awake.
/// </summary>
public class XDataClickNotify : MonoBehaviour
{
	/// <summary>
	/// Created empty at construction, so it is not null unless reassigned.
	/// </summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
