/*
 * Stores a function name, a Trigger, a Receiver and one value each of int, long, float and string,
 * and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataQuickParamButton : MonoBehaviour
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
    /// The three numeric fields start at 0; _string has no initializer.
    /// </summary>
    public int _int = 0;
    public long _long = 0;
    public float _float = 0;
    public string _string;

    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    /// <summary>
    /// receiver defaults to FrameMgr, the first member.
    /// </summary>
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
