using UnityEngine;

/// <summary>
/// Prefab half of ProgressBarView: the frame and the layered progress sprites of a bar.
/// </summary>
public class XDataProgressBarView : MonoBehaviour
{
    public UISprite BarFrameSprite;
    public UISprite[] ProgressSprites;
    public float[] Progress;
    public float BarHPadding = 1f;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
