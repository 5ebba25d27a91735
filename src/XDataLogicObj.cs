using UnityEngine;

/// <summary>
/// Prefab half of LogicObj: marks a scene object that carries a logic object.
/// </summary>
public class XDataLogicObj : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
