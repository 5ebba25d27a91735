/*
 * No fields; Awake binds this component's type name and GameObject with CodeUpdateManager.
 */
using UnityEngine;

public class XDataMsgPush : MonoBehaviour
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
