/*
 * Holds one UIInput for a password retrieval panel and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAccountRetrievePasswordFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UIInput Account;
}
