using UnityEngine;
using System.Linq;

/// <summary>
/// If the function button is on, if it has multiple functions, then clicking the button need to expand to 2 buttons,
/// This scripts controls the behaviors.
/// </summary>
public class AdventureMenuButton : MonoBehaviour
{
    private const float ClickDuration = 0.5f;

    /// <summary>
    /// Stores the button object in the children
    /// </summary>
    public Transform ButtonGroup;

    /// <summary>
    /// Disables this button and every sub-button collider at once, including inactive ones, so no
    /// further taps land while the tween plays. Only the main collider is re-enabled by the timer.
    /// The sub-buttons wait for OnPlayTweenFinish.
    /// </summary>
    public void OnClick()
    {
        GetComponent<Collider>().enabled = false;

        ButtonGroup
            .GetComponentsInChildren<BoxCollider>(true)
            .ToList()
            .ForEach(e => e.enabled = false);

        // The string must match the method name exactly, because Invoke finds the method by name.
        Invoke("EnableCollider", ClickDuration);
    }

    private void EnableCollider()
    {
        GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Reads the menu state from the alpha of the first TweenAlpha found under ButtonGroup: above
    /// 0.5 means expanded. When the menu is collapsed, the sub-button colliders stay disabled.
    /// </summary>
    public void OnPlayTweenFinish()
    {
        var mainButtonTween = ButtonGroup.GetComponentsInChildren<TweenAlpha>(true)[0];
        var isOn = mainButtonTween.GetComponent<UISprite>().alpha > 0.5f;
        Logger.Log("Menu state: " + (isOn ? "On" : "Off"));

        // Finish function tween
        if (isOn)
        {
            ButtonGroup
                .GetComponentsInChildren<BoxCollider>(true)
                .ToList()
                .ForEach(e => e.enabled = true);
        }
    }

    private void Awake()
    {
        var baseType = GetComponent<XDataAdventureMenuButton>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
            ButtonGroup = baseType.ButtonGroup;
        }
    }
}
