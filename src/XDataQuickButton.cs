/*
 * Stores a function name and chosen Trigger and Receiver values, set in the Inspector, and binds
 * with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataQuickButton : MonoBehaviour
{
    /// <summary>
    /// 功能名
    /// </summary>
    public string functionName;

    /// <summary>
    /// 触发器
    /// </summary>
    public Trigger trigger;

    /// <summary>
    /// 消息接收者
    /// </summary>
    public Receiver receiver;

    /// <summary>
    /// Unity saves enum fields by their integer value, so reordering or inserting members changes
    /// what saved objects select; trigger defaults to OnClick, the 0 member.
    /// </summary>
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
        FrameMgr,
        UIRoot,
    }

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
