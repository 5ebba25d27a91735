/*
 * Holds anchor transforms for a turntable, a hero and an arrow path, plus reward, cost, gain,
 * count and time labels, and registers the GameObject with CodeUpdateManager by class name on
 * Awake.
 */
using UnityEngine;

public class XDataShooterController : MonoBehaviour
{
    /// <summary>
    /// These are Transforms rather than GameObjects, so callers get the position and rotation of
    /// each anchor directly.
    /// </summary>
    public Transform Turntable;
    public Transform HeroAnchor;
    public Transform ArrowStartAnchor;
    public Transform ArrowEndAnchor;
    public UILabel[] RewardLabels;
    public UILabel CostLabel;
    public UILabel MaxGainLabel;
    public UILabel TotalGainLabel;
    public UILabel LeftCountLabel;
    public UILabel LeftTimeLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }

    public void OnRoll()
    {
    }

    public void OnClose()
    {
    }
}
