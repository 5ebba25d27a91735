/*
 * Holds one reference to a no-log GameObject and registers its GameObject with the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataAllianceAdventureAllocLogFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject NoLogObj;
}
