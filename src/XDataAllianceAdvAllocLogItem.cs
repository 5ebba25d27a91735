/*
 * Holds two label references and registers its GameObject with CodeUpdateManager on Awake, keyed
 * by runtime class name.
 */
using UnityEngine;

public class XDataAllianceAdvAllocLogItem : MonoBehaviour
{
	public UILabel InfoLabel;

	public UILabel AllocerLabel;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
