/*
 * Holds a grid, an item object, two labels and a collect object for a hero choose frame. Awake
 * passes the type name to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroChooseFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
    public GameObject HeroChooseItem;
    public UILabel HeroCount;
    public UILabel LabelFrameTitle;
    public GameObject GoCollect;

	void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

	void Start()
    {
    }
}
