/*
 * Shows a short message that animates in each time the object is enabled, because OnEnable
 * restarts every position and alpha tween found in Awake. ShowMessage sets the text, deactivates
 * the object if it is active, and reactivates it after the delay through Invoke, so each new
 * message restarts the animation. OnToastFadeOut hides the object at the end of the animation.
 */
using UnityEngine;

public class ToastView : MonoBehaviour
{
    public UILabel MessageLabel;

    TweenPosition[] positionTweens;
    TweenAlpha[] alphaTweens;

    void Awake()
    {
        XDataToastView xToast = GetComponent<XDataToastView>();
        if (xToast != null)
        {
            this.enabled = xToast.enabled;
            this.MessageLabel = xToast.MessageLabel;
        }

        // The tweens are collected only once here, so tweens added later are not replayed.
        this.positionTweens = this.GetComponentsInChildren<TweenPosition>();
        this.alphaTweens = this.GetComponentsInChildren<TweenAlpha>();
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        Logger.Log("Toast enabled.");

        foreach (var p in this.positionTweens)
        {
            p.ResetToBeginning();
            p.PlayForward();
        }

        foreach (var a in this.alphaTweens)
        {
            a.ResetToBeginning();
            a.PlayForward();
        }
    }

	void OnDisable()
	{
	    Logger.Log("Toast disabled.");
	}

	void SetSelfActive()
	{
		this.gameObject.SetActive(true);
	}

    public void ShowMessage(string message,float Delay = 0)
    {
        this.MessageLabel.text = message;
		if(this.gameObject.activeInHierarchy)
		{
			this.gameObject.SetActive(false);
        	this.Invoke("SetSelfActive", Delay);
		}
		else
		{
			this.Invoke("SetSelfActive", Delay);
		}
    }

    // Call this funciton at the last frame of the toast animitioin
    public void OnToastFadeOut()
    {
        this.gameObject.SetActive(false);
    }
}
