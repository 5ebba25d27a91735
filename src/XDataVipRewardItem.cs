/*
 * Holds four atlases and the labels, sprites and marker objects of a VIP reward cell. Awake
 * registers its GameObject with the CodeUpdateManager singleton, and the class declares a
 * SubMasterItem method with an empty body.
 */
using UnityEngine;

public class XDataVipRewardItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UIAtlas HeadAtlas;
    public UIAtlas RalrorexAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas ArtifactAtlas;
    public UILabel NumberLabel;
    public UISprite Icon;
    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UILabel Name;
    public UnityEngine.GameObject Soul;
    public UnityEngine.GameObject Fragment;
    public UnityEngine.GameObject ArtView;
    /// <summary>
    /// SumMasterItem is a serialized field, while SubMasterItem below is a method; the two names
    /// differ by one letter.
    /// </summary>
    public UnityEngine.GameObject SumMasterItem;

    public void SubMasterItem()
    {
    }
}
