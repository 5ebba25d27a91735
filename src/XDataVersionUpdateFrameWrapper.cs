/*
 * Holds a Desc label and a close button, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataVersionUpdateFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// 更新内容描述
    /// </summary>
    public UILabel Desc;
    public GameObject CloseButton;
    

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {

    }
}
