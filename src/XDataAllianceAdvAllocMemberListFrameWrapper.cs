/*
 * Holds one reward GameObject reference and registers its GameObject with the CodeUpdateManager
 * singleton during Awake.
 */
using UnityEngine;

public class XDataAllianceAdvAllocMemberListFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject RewardObj;
}
