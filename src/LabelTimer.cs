/*
 * Counts down to an end time in milliseconds. A coroutine writes hours, minutes and seconds into a
 * caller-supplied UILabel once a second, and raises OnTime2Zero when the time is reached. Both
 * start methods set the label, end time and handler, then restart the coroutine. StopCountting
 * only zeroes endTime; UpdateTime treats that as stopped while the coroutine keeps ticking.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using LittleEmpire2.GameLogic.LogicObjs;
using userconfigs;

public class LabelTimer : MonoBehaviour
{
    private UILabel timeLabel;
    private long endTime;
    public event TimeHitZeroEvent OnTime2Zero;


    // Use this for initialization
    void Start()
    {

    }

    void Destroy()
    {
        OnTime2Zero = null;
    }

    public void StopCountting(bool resetTime)
    {
        endTime = 0;

        if (null!=timeLabel && resetTime)
        {
            timeLabel.text = "--:--:--";
        }
    }

    public void StartCountByEndTime(UILabel timeLabel, long endTime, TimeHitZeroEvent OnTimeToZero)
    {
        this.timeLabel = timeLabel;
        this.endTime = endTime;
        // The same handler is only subscribed once, and any running countdown coroutine is
        // stopped before a new one starts.
        this.OnTime2Zero -= OnTimeToZero;
        this.OnTime2Zero += OnTimeToZero;

        StopAllCoroutines();
        StartCoroutine(TimerCoroutine());
    }

    public void StartCountByLeftSecond(UILabel timeLabel, long leftSecond, TimeHitZeroEvent OnTimeToZero)
    {
        this.timeLabel = timeLabel;
        long currentTime = LittleEmpire2.Base.Util.SysUtil.currentTimeMillis();
        // Left seconds become an absolute end time, so 90 seconds at current time T ends at T +
        // 90000 ms.
        this.endTime = currentTime + (leftSecond * 1000);
        this.OnTime2Zero -= OnTimeToZero;
        this.OnTime2Zero += OnTimeToZero;

        StopAllCoroutines();
        StartCoroutine(TimerCoroutine());
    }

    private void UpdateTime()
    {
        if (endTime > 0)
        {
            long currentTime = LittleEmpire2.Base.Util.SysUtil.currentTimeMillis();
            // Integer division drops partial seconds. Hours are not wrapped, so 3725 s shows
            // 01:02:05 and 90000 s shows 25:00:00.
            long left = (endTime - currentTime) / 1000;
            if (left >= 0)
            {
                int secs = (int)(left % 60);
                left = left / 60;
                int mins = (int)(left % 60);
                left = left / 60;
                int hours = (int)left;
                timeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", hours, mins, secs);
            }

            if (currentTime >= endTime)
            {
                // endTime is cleared before the handler runs, so the event fires once per
                // countdown. An end time of zero or less never updates the label or fires the
                // event.
                endTime = 0;
                OnTimerHitZero();
            }
        }
    }

    private IEnumerator TimerCoroutine()
    {
        timeLabel.text = "00:00:00";
        while (true)
        {
            UpdateTime();
            yield return new WaitForSeconds(1);
        }
    }

    private void OnTimerHitZero()
    {
        timeLabel.text = "00:00:00";
        if (null != OnTime2Zero)
        {
            OnTime2Zero();
        }
    }
}
