/*
 * Holds a grid and a shop item object; Awake passes the type name and GameObject to
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataIntegralShopUIFrameWrapper : MonoBehaviour 
{
    public UnityEngine.GameObject GridGo;
    public UnityEngine.GameObject ShopItem;


    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Public and parameterless, so an NGUI EventDelegate can target it; its body is empty.
    /// </summary>
    public void OnClose()
    {
        
    }

}
