/*
 * Has no fields; Awake only binds it with the CodeUpdateManager singleton.
 */
using UnityEngine;

public class XDataFPS : MonoBehaviour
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
