/*
 * Groups the icon, background, quality and star sprites of one entry, and on Awake registers its
 * GameObject with CodeUpdateManager by runtime class name.
 */
using UnityEngine;

public class XDataHeroBreakOutItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite Qua;
    public UISprite Star;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
