/*
 * Holds Increase, Decrease, Icon and Num as plain GameObjects. Awake passes the type name to
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataItemConfirmFrameWrapper : MonoBehaviour
{
	public GameObject Increase;
	public GameObject Decrease;
	public GameObject Icon;
	public GameObject Num;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
