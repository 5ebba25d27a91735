/*
 * Holds many inspector-assigned UILabel references for a hero attribute detail frame. Its only
 * code is Awake, which passes the runtime type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroAttrDetailFrameWrapper : MonoBehaviour
{
    public UILabel HeroDesc;
    public UILabel HpGrow;
    public UILabel AtkGrow;
    public UILabel DefGrow;
    public UILabel FqGrow;
    public UILabel MkGrow;

    /// <summary>
    /// V1 to V20 and V15Per to V18Per are independent fields with no link between them in C#. Only
    /// the inspector assignment ties each one to a label in the scene.
    /// </summary>
    public UILabel V1;
    public UILabel V2;
    public UILabel V3;
    public UILabel V4;
    public UILabel V5;
    public UILabel V6;
    public UILabel V7;
    public UILabel V8;
    public UILabel V9;
    public UILabel V10;
    public UILabel V11;
    public UILabel V12;
    public UILabel V13;
    public UILabel V14;
    public UILabel V15;
    public UILabel V16;
    public UILabel V17;
    public UILabel V18;
    public UILabel V19;
    public UILabel V20;
    public UILabel V15Per;
    public UILabel V16Per;
    public UILabel V17Per;
    public UILabel V18Per;

    /// <summary>
    /// Unlike the named fields above, the Gifts labels are indexed, in the order set in the
    /// inspector.
    /// </summary>
    public UILabel[] Gifts;
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    void Start()
    {
    }
}
