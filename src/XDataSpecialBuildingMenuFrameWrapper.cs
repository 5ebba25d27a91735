/*
 * Has no fields; Awake binds its type name and GameObject with the CodeUpdateManager singleton.
 */
using UnityEngine;


public class XDataSpecialBuildingMenuFrameWrapper : MonoBehaviour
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
