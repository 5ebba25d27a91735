/*
 * Stores five tunable floats with defaults, such as an open time of 0.2 and a close time of 0.1,
 * and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataGUIShowAnim : MonoBehaviour
{
    public float CloseAnimationTime = 0.1f;
    public float OpenAnimationTime = 0.2f;
    public float ScaleFrom = 1.1f;
    public float minSize = 0.9f;
    public float outBackParam = 5f;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
