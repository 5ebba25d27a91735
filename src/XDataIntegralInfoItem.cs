/*
 * Holds a title label, a UIGrid and a reward template object, and registers the GameObject with
 * CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataIntegralInfoItem : MonoBehaviour
{
    public UILabel Title;
    public UIGrid RewardGrid;
    public GameObject RewardItem;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
