/*
 * Exposes Inspector-assigned title, grid, item objects and root for a detail view, and registers
 * its GameObject with the CodeUpdateManager singleton on Awake.
 */
using UnityEngine;

public class XDataMasterDetailFrameWrapper : MonoBehaviour
{
	public UILabel Title;
	public GameObject Grid;
	public GameObject Item;
	public GameObject GlyphItem;
	public GameObject Root;

	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start ()
	{

	}
}
