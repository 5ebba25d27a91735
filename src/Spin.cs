using UnityEngine;

/// <summary>
/// Real half of XDataSpin: turns its object about its own axes, rotationsPerSecond full turns a
/// second on each, on real time when ignoreTimeScale is set (so it keeps turning while the game
/// is paused).
/// </summary>
public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, .1f, 0f);
    public bool ignoreTimeScale;

    void Awake()
    {
        XDataSpin xData = GetComponent<XDataSpin>();
        if (xData != null)
        {
            enabled = xData.enabled;
            rotationsPerSecond = xData.rotationsPerSecond;
            ignoreTimeScale = xData.ignoreTimeScale;
        }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        transform.Rotate(rotationsPerSecond * (360f * delta));
    }
}
