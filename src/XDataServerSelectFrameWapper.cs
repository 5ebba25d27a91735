/*
 * No fields; Awake registers its GameObject with the CodeUpdateManager singleton under the class
 * name.
 */
using UnityEngine;

public class XDataServerSelectFrameWapper : MonoBehaviour
{
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
