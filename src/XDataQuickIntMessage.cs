/*
 * Stores a function name, a Trigger and an int param set in the Inspector, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataQuickIntMessage : MonoBehaviour
{
    /// <summary>
    /// 功能名
    /// </summary>
    public string functionName;

    /// <summary>
    /// 触发器
    /// </summary>
    public Trigger trigger;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    public enum Receiver
    {
        UIRoot,
    }

    /// <summary>
    /// Has no initializer, so it is 0 until set.
    /// </summary>
    public int param;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
