/*
 * Holds a hero grid, an item object, a title, a hint object, a count label and two tab arrays.
 * Awake passes the type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroListWapper : MonoBehaviour
{
    public GameObject GridHero;
    public GameObject HeroItem;
    public UILabel title;
    public GameObject HeroExpHint;
    public UILabel HeroCount;
    public GameObject[] DownTabs;
    public GameObject[] UpTabs;


	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

    void Start()
    {
    }
}
