using UnityEngine;

/// <summary>
/// Prefab half of RichIconView: an icon with its frame, background, level label and stars.
/// </summary>
public class XDataRichIconView : MonoBehaviour
{
    public UILabel LevelLabel;
    public UISprite IconFrameSprite;
    public UISprite IconBgSprite;
    public UISprite IconSprite;
    public UIButton IconButton;
    public GameObject ArtifactFrameObj;
    public UIGrid StarGrid;
    public UISprite StarSprite;
    public float StarGridBaseX;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
