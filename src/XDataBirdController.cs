/*
 * Stores a birds array and a liftTime of 3 by default, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataBirdController : MonoBehaviour
{
    public GameObject[] birds;
    public float liftTime = 3;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
