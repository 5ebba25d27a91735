/*
 * Links back to an XDataHPTextContainerWrapper and holds a FastUILabel plus alpha and color
 * tweens, binding with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHPTextHelper : MonoBehaviour
{
    public XDataHPTextContainerWrapper Wrapper = null;
    public Assets.Scripts.Base.Util.FastUILabel label;
    public TweenAlpha alphaScript = null;
    public TweenColor colorScript = null;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }

}
