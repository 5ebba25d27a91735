/*
 * Holds one indicator reference and registers its GameObject with the CodeUpdateManager singleton
 * in Awake. It defines no Start.
 */
using UnityEngine;

public class XDataTimeScaleRecover : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    public UnityEngine.GameObject Indictor;
}
