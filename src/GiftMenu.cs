using UnityEngine;

/// <summary>
/// Clicking this object hides the assigned menu.
/// </summary>
public class GiftMenu : MonoBehaviour
{
    public GameObject Menu;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        // Throws if Menu was never assigned in the inspector or data component.
        Menu.SetActive(false);
    }

    #region 重构后的代码
    private void Awake()
    {
        XDataGiftMenu xdata = GetComponent<XDataGiftMenu>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            Menu = xdata.Menu;
        }
    }
    #endregion
}
