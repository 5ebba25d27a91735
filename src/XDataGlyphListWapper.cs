/*
 * Holds a grid object and a serialized mode value, and passes its type name to CodeUpdateManager
 * on Awake.
 */
using UnityEngine;

public class XDataGlyphListWapper : MonoBehaviour
{
	/// <summary>
	/// Unity stores this enum as its integer, Choose 0 and Decompose 1, so reordering the members
	/// changes what saved scenes and prefabs select.
	/// </summary>
	public enum UseType
	{
		Choose,
		Decompose
	}


	public GameObject GridGo;
	public UseType useType;


	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
		
	}

	void Start()
	{
	}


}
