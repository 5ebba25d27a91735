/*
 * Holds grid, item and NoSouls objects, a count label and an XDataInfiniteListPopulator. The
 * second using brings in that populator's namespace. Awake passes the type name to
 * CodeUpdateManager.
 */
using UnityEngine;
using LittleEmpire2.Base.InfiniteList;

public class XDataHeroSoulListWapper : MonoBehaviour
{
    public GameObject GridImprint;
    public GameObject ImprintItem;
    public GameObject NoSouls;
    public UILabel HeroCount;
    public XDataInfiniteListPopulator populator;
	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
