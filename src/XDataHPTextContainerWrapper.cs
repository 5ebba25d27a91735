/*
 * Holds the SlAtlas UIAtlas and a textItem GameObject, and binds with the CodeUpdateManager
 * singleton on Awake.
 */
using UnityEngine;

public class XDataHPTextContainerWrapper : MonoBehaviour
{
    public UIAtlas SlAtlas;
    public GameObject textItem;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
