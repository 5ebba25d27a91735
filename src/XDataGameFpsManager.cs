/*
 * Without fields, it only binds its type name and GameObject with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataGameFpsManager : MonoBehaviour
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
