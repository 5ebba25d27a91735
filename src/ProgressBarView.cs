/*
 * Sizes up to three stacked progress sprites inside a frame sprite, one per level index.
 * SetProgress sets a sprite's width directly from a 0–1 fraction. SetProgressWithAnimation caches
 * a start value, an end value and a level, then starts the animation either at once or after a
 * delay through Invoke. Update then steps the level toward its end value and passes each step
 * through SetProgress. The applyingAnimation flag lets these internal calls through without
 * cancelling a pending delayed start, which any outside SetProgress call does cancel. The start,
 * end and level are held in single fields, so only one delayed start can be pending at a time.
 */
using UnityEngine;
using System;
using view;
using LittleEmpire2.UnityEx;

public class ProgressBarView : MonoBehaviour
{
    public UISprite BarFrameSprite;
    public UISprite[] ProgressSprites;
    public float[] Progress;
    public float BarHPadding = 1f;

    const float WidthThreshold = 0.5f;
	private float[] aniPorcress = new float[3];
	private float[] targetPorcress = new float[3];
	private bool[] inAniState = new bool[3];
	private int[] spriteMinWidth = new int[3];
	private bool startAnimation = false;
	private float cachedStartProgress;
	private float cachedProgress;
	private int cachedLevel;
	private bool applyingAnimation = false;

	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < 3; ++i)
		{
			if(i < ProgressSprites.Length
				&& null != ProgressSprites[i]
				&& null != ProgressSprites[i].atlas)
			{
				UISpriteData sprData = ProgressSprites[i].atlas.GetSprite(ProgressSprites[i].spriteName);
				// The left plus right border width is stored as the threshold below which
				// SetProgress draws the sprite as Simple instead of Sliced.
				spriteMinWidth[i] = sprData.borderLeft + sprData.borderRight;
			}
		}		
	}
	
    public void SetProgress(float progress, int level = 0)
    {
        if (!this.applyingAnimation)
            CancelInvoke("PlayAnimation");
        if (level < ProgressSprites.Length)
        {
            var progressSprite = ProgressSprites[level];
            if (progress == 0f)
            {
                progressSprite.gameObject.SetActive(false);
            }
            else
            {
                // The width is the frame width minus the padding, times the progress capped at 1:
                // a 200 frame with padding 1 at progress 0.5 gives 99.
                var width = (int)((BarFrameSprite.width - BarHPadding) * (progress <= 1f ? progress : 1f));

                progressSprite.gameObject.SetActive(true);

				if(width < spriteMinWidth[level])
				{
					progressSprite.type = UIBasicSprite.Type.Simple;
				}
				else
				{
					progressSprite.type = UIBasicSprite.Type.Sliced;
				}

                progressSprite.width = width;
            }
        }
        else
        {
            Logger.LogWarning("ProgressBarView: set progress to invalid level #" + level + " of progress bar.");
        }
    }

	public void SetProgressWithAnimation(float startProgress, float progress, int level = 0, float delay = 0)
	{
		// Levels beyond the three animation slots are ignored.
		if(this.aniPorcress.Length <= level)
			return;

		this.cachedStartProgress = startProgress <= 1f ? startProgress : 1f;
		this.cachedProgress = progress <= 1f ? progress : 1f;
		this.cachedLevel = level;

		if(delay == 0)
		{
			this.PlayAnimation();
		}
		else
		{
			this.Invoke("PlayAnimation", delay);
		}
	}
	
	public void PlayAnimation()
	{
		this.aniPorcress[this.cachedLevel] = this.cachedStartProgress;
		this.targetPorcress[this.cachedLevel] = this.cachedProgress;
		this.inAniState[this.cachedLevel] = true;
		this.startAnimation = true;
	}
	
	void Update() {   
		if(this.startAnimation)
		{
			bool needUpdate = false;
			for(int i = 0; i < this.aniPorcress.Length; ++i)
			{
				if(this.inAniState[i])
				{
					// Progress grows by deltaTime, one full bar per second, and snaps to the
					// target once it passes it, so going from 0.2 to 0.7 takes about half a
					// second.
					this.aniPorcress[i] += Time.deltaTime;
					if(this.aniPorcress[i] > this.targetPorcress[i])
					{
						this.aniPorcress[i] = this.targetPorcress[i];
						this.inAniState[i] = false;
					}
					else
					{
						needUpdate = true;
					}
					
					this.applyingAnimation = true;
					try
					{
						this.SetProgress(this.aniPorcress[i], i);
					}
					finally
					{
						this.applyingAnimation = false;
					}
				}
			}
			
			if(!needUpdate)
			{
				this.startAnimation = false;
			}
		}
	}

    void Awake()
    {
        XDataProgressBarView xProg = GetComponent<XDataProgressBarView>();
        if (xProg != null)
        {
            this.enabled = xProg.enabled;
            this.BarFrameSprite = xProg.BarFrameSprite;
            this.ProgressSprites = xProg.ProgressSprites;
            this.Progress = xProg.Progress;
            this.BarHPadding = xProg.BarHPadding;
        }
    }
}
