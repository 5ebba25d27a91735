using UnityEngine;

/// <summary>
/// Prefab half of ToastView: the label a toast message shows in.
/// </summary>
public class XDataToastView : MonoBehaviour
{
    public UILabel MessageLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
