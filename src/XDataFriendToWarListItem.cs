/*
 * Keeps one inspector-assigned child object and, on Awake, binds this GameObject to
 * CodeUpdateManager under its class name.
 */
using UnityEngine;

public class XDataFriendToWarListItem : MonoBehaviour
{
    public GameObject ItemObj;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
