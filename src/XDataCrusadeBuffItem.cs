/*
 * Crusade buff item with an icon, a remaining-count label on the icon, and a description object
 * with its own text and count labels; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataCrusadeBuffItem : MonoBehaviour
{
    public UISprite buffIcon;

    public UILabel buffLeftNumInIcon;

    public GameObject descObject;

    public UILabel desc;

    public UILabel leftNumInDesc;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

    void Start() 
    {

	}
}
