using UnityEngine;

/// <summary>
/// Destroys its object DelayTime seconds after it starts. The delay comes from XDataDeleter on a
/// prefab, or is set right after AddComponent, before the first frame.
/// </summary>
public class Deleter : MonoBehaviour
{
    public float DelayTime = 3;

    void Awake()
    {
        XDataDeleter c = GetComponent<XDataDeleter>();
        if (null != c)
        {
            this.enabled = c.enabled;
            this.DelayTime = c.DelayTime;
        }
    }

    void Start()
    {
        Destroy(this.gameObject, DelayTime);
    }
}
