/*
 * Stores DelayTime, 3 unless changed in the Inspector, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataDeleter : MonoBehaviour
{
    public float DelayTime = 3;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
