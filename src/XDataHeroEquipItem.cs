/*
 * Holds two atlases, icon sprites, marker objects and a level label for one equipment slot, and
 * binds the GameObject to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataHeroEquipItem : MonoBehaviour
{
    public UIAtlas IconAtlas;
    public UIAtlas ArtifactAtlas;
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    /// <summary>
    /// UnityEngine.GameObject is the same type as GameObject in the other files; writing the full
    /// name changes nothing.
    /// </summary>
    public UnityEngine.GameObject Gem;
    public UnityEngine.GameObject Indicator;
    public UnityEngine.GameObject Qua;
    public UnityEngine.GameObject Add;
    public UILabel Lv;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
