/*
 * Holds an XDataLogicObj reference and two GameObjects, and registers its GameObject with
 * CodeUpdateManager on Awake.
 */
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

public class XDataBoxItem : MonoBehaviour
{
	public XDataLogicObj LObj;

	public GameObject nameLabel;

	public GameObject textureUI;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}
}
