/*
 * Holds a content label and an arrow Transform, and binds with the CodeUpdateManager singleton on
 * Awake.
 */
using UnityEngine;


public class XDataTipFrameWrapper : MonoBehaviour
{
    public UILabel ContentLabel;
    public Transform ArrowTransform;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {

    }
}
