/*
 * References icon, count and remaining-time objects as plain GameObjects, and registers the host
 * with CodeUpdateManager by class name on Awake.
 */
using UnityEngine;

public class XDataRecruitmentItem : MonoBehaviour
{
    public GameObject Icon;
    public GameObject NumLabel;
    public GameObject LeftTimeLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
