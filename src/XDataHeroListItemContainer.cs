/*
 * Keeps three template objects for different entry kinds and binds the container's GameObject to
 * CodeUpdateManager by class name on Awake.
 */
using UnityEngine;

public class XDataHeroListItemContainer : MonoBehaviour
{
    public GameObject HeroItem;
    public GameObject SoulItem;
    public GameObject SpliteItem;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
