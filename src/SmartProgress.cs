/*
 * Animates a sprite's width as a loading bar that slows as it nears full. PerformFinish switches
 * the speed to ten times FullSpeed, and the stored callback runs once when progress reaches
 * exactly 1. OnEnable restarts the bar from zero each time the object is enabled.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SmartProgress : MonoBehaviour
{
    public int MaxWidth = 100;
    public float FullSpeed = 1f;

    private UISprite progSprite;
    private float progress;
    private bool finished;
    private Action finishCallback;

    void Awake()
    {
        this.progSprite = this.GetComponent<UISprite>();
    }

    void OnEnable()
    {
        this.PlayFromBeginning(this.MaxWidth);
    }

    public void PlayFromBeginning(int maxWidth)
    {
        this.MaxWidth = maxWidth;
        this.progress = 0f;
        this.finished = false;
        this.progSprite.width = 0;
    }

    public void PerformFinish(Action callback)
    {
        this.finished = true;
        this.finishCallback = callback;
    }

    void Update()
    {
        // The speed is FullSpeed times the remaining distance rounded down to a power of two. At
        // 0.3 the remainder 0.7 gives half speed, and at 0.8 the remainder 0.2 gives an eighth.
        var speed = this.finished ? (this.FullSpeed * 10f) : Mathf.Pow(2, Mathf.Floor(Mathf.Log(1f - this.progress, 2f))) * this.FullSpeed;

        this.progress = Mathf.Clamp01(this.progress + speed * Time.deltaTime);

        this.progSprite.width = (int)(this.MaxWidth * this.progress);

        if (this.progress == 1f && this.finishCallback != null)
        {
            this.finishCallback();
            this.finishCallback = null;
        }
    }
}
