/*
 * References a panel and a hero root object, and registers this GameObject with CodeUpdateManager
 * by class name in Awake.
 */
using UnityEngine;

public class XDataHeroModelItem : MonoBehaviour
{
    public GameObject Panel;
    public GameObject HeroRoot;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
