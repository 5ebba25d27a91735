/*
 * Draws a floating health bar over an owner transform, facing a camera, through a shared
 * SlicedProgressBar mesh. Its sprite references are copied from an XDataHPProgressHelper on the
 * same GameObject. UpdatePosition draws only once SetOwner has given an owner, and then it reads
 * the camera and mesh passed to SetCameraTrans. ChangeHpValueTo sets a target fraction and starts
 * a display of about two seconds in Update. During that time a trailing fraction drains toward the
 * target and the bar is redrawn every frame, and then the mesh is hidden.
 */
using UnityEngine;
using System;

public class HPProgressHelper : MonoBehaviour
{
    public UISprite AniProgress;
    public UISprite BackGroundBar;
    public UISprite Progress;
    /// <summary>
    /// A trailing fraction passed to the mesh beside targetProgress. It falls toward the target
    /// while the bar is shown, so a drop leaves a fading segment.
    /// </summary>
    private float currentCloseToProgress = 1f;
    private bool hasAssignField;
    private bool isAddHp;
    private bool isLeftSide;
    private SlicedProgressBar barMesh;
    private const int barHeight = 6;
    private const int barWidth = 50;
    private UISpriteData[] hpBarSpriteData;
    private Transform cameraTrans;
    private Vector3 offset;
    private Transform ownerTrans;
    private const float showTotalTime = 2f;
    private float showCurrentTime;
    private bool StartHpAnimation;
    private float targetProgress = 1f;
    private float targetWidth;
    private int totalWidth;
    private int widthFrom;
    private int widthTo;

    private void Awake()
    {
        // CopyField has to run before BackGroundBar is read, because the sprite references come
        // from the XData component.
        this.CopyField();
        this.totalWidth = this.BackGroundBar.width;
    }

    public void ChangeHpValueTo(float from, float to, bool forceSet)
    {
        // Equal values are ignored unless forceSet is true. With forceSet the trailing fraction
        // snaps to the new value, so no draining segment is drawn.
        if (!(from == to) || forceSet)
        {
            base.gameObject.SetActive(true);
            this.targetProgress = to;
            if (forceSet)
            {
                this.currentCloseToProgress = this.targetProgress;
            }
            this.UpdatePosition();
            this.StartHpAnimation = true;
        }
    }

    private void CopyField()
    {
        // hasAssignField makes the copy happen only once, although both Awake and SetOwner can
        // call it.
        if (!this.hasAssignField)
        {
            XDataHPProgressHelper xData = (XDataHPProgressHelper) base.gameObject.GetComponent(typeof(XDataHPProgressHelper));
            if (xData != null)
            {
                this.enabled = xData.enabled;
                this.AniProgress = xData.AniProgress;
                this.BackGroundBar = xData.BackGroundBar;
                this.Progress = xData.Progress;
            }
            this.hasAssignField = true;
        }
    }

    public void HideProgressBar()
    {
        if (this.barMesh != null)
        {
            this.barMesh.active = false;
        }
    }

    public void SetCameraTrans(Transform tr, UISpriteData[] hpBarSpriteData, SlicedProgressBar barMesh)
    {
        this.hpBarSpriteData = hpBarSpriteData;
        this.barMesh = barMesh;
        this.cameraTrans = tr;
    }

    public void SetOwner(Transform own, Vector3 off, bool isLeftSide)
    {
        // SetOwner can run before Awake, so the references are copied here while they are still
        // missing.
        if (this.Progress == null)
        {
            this.CopyField();
        }
        this.ownerTrans = own;
        this.offset = off;
        this.isLeftSide = isLeftSide;
        if (isLeftSide)
        {
            this.Progress.pivot = UIWidget.Pivot.Left;
            this.AniProgress.pivot = UIWidget.Pivot.Left;
            this.Progress.spriteName = "bar_xuetiao03";
        }
        else
        {
            this.Progress.pivot = UIWidget.Pivot.Right;
            this.AniProgress.pivot = UIWidget.Pivot.Right;
            this.Progress.spriteName = "bar_xuetiao02";
        }
    }

    private void Start()
    {
        this.BackGroundBar.height = 6;
        this.Progress.height = 6;
        this.AniProgress.height = 6;
        this.BackGroundBar.width = 50;
        this.Progress.width = 50;
        this.AniProgress.width = 50;
    }

    private void Update()
    {
        if (this.StartHpAnimation)
        {
            // A rise snaps at once. A fall drains at 0.7 per second, so going from 1.0 to 0.3
            // takes one second.
            if (this.currentCloseToProgress <= this.targetProgress)
            {
                this.currentCloseToProgress = this.targetProgress;
            }
            else
            {
                this.currentCloseToProgress -= Time.deltaTime * 0.7f;
            }
            if (this.Progress.width != this.widthTo)
            {
                this.Progress.width = this.widthTo;
            }
            this.showCurrentTime += Time.deltaTime;
            // When more than 2 seconds have built up, the animation stops and the mesh is hidden.
            // The rest of this frame still runs.
            if (this.showCurrentTime > 2f)
            {
                this.showCurrentTime = 0f;
                this.StartHpAnimation = false;
                this.barMesh.active = false;
            }
            // targetWidth steps toward widthTo by a fixed amount per frame, not per second: 1 when
            // adding and 0.5 otherwise. It is clamped so it never passes widthTo.
            if (this.isAddHp)
            {
                this.targetWidth += 1f;
                if (this.targetWidth > this.widthTo)
                {
                    this.targetWidth = this.widthTo;
                }
            }
            else
            {
                this.targetWidth -= 0.5f;
                if (this.targetWidth < this.widthTo)
                {
                    this.targetWidth = this.widthTo;
                }
            }
            int width = (int) this.targetWidth;
            // After truncation to int, any value under 1, including negatives, becomes 0.
            if (width < 1)
            {
                width = 0;
            }
            this.AniProgress.width = width;
            this.UpdatePosition();
        }
    }

    public void UpdatePosition()
    {
        if (null == this.ownerTrans)
        {
            return;
        }
        // The transform takes the camera's forward so the bar faces the view. The mesh is drawn
        // 0.6 by 0.08 and mirrored when the owner is not on the left side.
        base.transform.forward = this.cameraTrans.forward;
        base.transform.position = this.ownerTrans.position + this.offset;
        this.barMesh.DrawProgressBar(this.cameraTrans, base.transform.position, 0.6f, 0.08f, this.hpBarSpriteData, this.targetProgress, !this.isLeftSide, this.currentCloseToProgress);
    }
}
