using UnityEngine;

/// <summary>
/// Prefab half of NewbieguideToastView: the newbie guide's toast label, camera and text object.
/// </summary>
public class XDataNewbieguideToastView : MonoBehaviour
{
    public UILabel MessageLabel;
    public GameObject CamGo;
    public GameObject TextObj;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
