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
        XDataDeleter xData = GetComponent<XDataDeleter>();
        if (null != xData)
        {
            this.enabled = xData.enabled;
            this.DelayTime = xData.DelayTime;
        }
    }

    void Start()
    {
        Destroy(this.gameObject, DelayTime);
    }
}
