/*
 * Holds Level, Name and Icon as plain GameObjects rather than components, and passes its type name
 * to CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHeadInfoWrapper : MonoBehaviour
{
	public GameObject Level;
	public GameObject Name;
	public GameObject Icon;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
