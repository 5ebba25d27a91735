using UnityEngine;

public class XDataMain : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Runs even when this component starts disabled, as long as its GameObject is active.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
