/*
 * On Awake, registers this object's GameObject with CodeUpdateManager under the name of its
 * concrete subclass.
 */
using UnityEngine;

public abstract class BindMonoBehaviour: MonoBehaviour {
    protected BindMonoBehaviour() {
    }

    protected void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
