/*
 * Holds an inspector-sized array of item objects and binds the GameObject to CodeUpdateManager on
 * Awake.
 */
using UnityEngine;

public class XDataHeroSoulListConatiner : MonoBehaviour
{
    public GameObject[] Items;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
