/*
 * Fieldless; Awake binds its type name and GameObject with CodeUpdateManager.
 */
using UnityEngine;

public class XDataTimeCtl : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
