/*
 * Base item view with icon, background and decoration sprites plus number and name labels,
 * extended by the equip and gem items; it binds with CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;using LBE;
using UnityEngine;

public class XDataGameItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite IconDecoration;
    public UILabel ItemNumber;
    public UILabel Name;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
