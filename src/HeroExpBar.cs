/*
 * Animates a bar sprite toward a queued amount of progress, advancing it a little on each frame.
 * When the bar fills while some amount is still queued, the bar is reset to empty on the next
 * frame and the level-up callback fires. Callers set the width range, the starting percent and the
 * callbacks, queue amounts with AddPercentWithAnime, and drive the bar by calling Update with the
 * frame delta. The queued amount and the level-up flag are state shared between those two calls.
 */
using System;
using UnityEngine;


/// <summary>
/// 英雄吸收英雄exp时，界面进度条的动态效果
/// </summary>
public class HeroExpBar
{
    /// <summary>
    /// 进度条
    /// </summary>
    public UISprite SpriteBar;
    ///<summary>
    /// 进度条显示的最大宽度
    /// </summary>
    private int maxWidth;

    /// <summary>
    /// Floor width for the sprite. The bar is hidden while the computed width is at most half of
    /// this value.
    /// </summary>
    private int minWidth;

    /// <summary>
    /// 当前进度条完成比例
    /// </summary>
    private float percentage;

    /// <summary>
    /// 添加动画要增加的比例
    /// </summary>
    private float addPercentage;

    private Action levelUpCallback;
    private Action addAnimeFinishCallback;

    private bool levelUp;

    /// <summary>
    /// Whole bars still queued at the last AddPercentWithAnime call; it multiplies the fill speed.
    /// </summary>
    private int speedLevel;



    /// <summary>
    /// 设置进度条的宽度范围
    /// </summary>
    public void setWidthRange(int min,int max)
    {
        maxWidth = max;
        minWidth = min;
    }
    /// <summary>
    /// 设置进度条进度比例 <=1 
    /// </summary>
    public void SetPercent(float percent)
    {
        percentage = percent;
        // The cast truncates: maxWidth 200 with percent 0.333 gives 66.
        int value = (int)(maxWidth * percent); //percent 永远小于等于1

        // With minWidth 20, a value of 10 hides the bar, while a value of 11 shows it at width 20.
        SpriteBar.gameObject.SetActive(value > (minWidth / 2));

        if (value < minWidth)
        {
            SpriteBar.width = minWidth;
        }
        else
        {
            SpriteBar.width = value;
        }
    }

    public void SetLevelUpCallback(Action act)
    {
        levelUpCallback = act;
    }

    public void SetAddAnimeFinishCallback(Action act)
    {
        addAnimeFinishCallback = act;
    }
    /// <summary>
    /// 添加动画要增加的比例
    /// </summary>
    public void AddPercentWithAnime(float percent)
    {
        addPercentage += percent;
        speedLevel = Mathf.FloorToInt(addPercentage);
    }

    /// <summary>
    /// 更新函数。用于动态显示添加动画效果
    /// </summary>
    public void Update(float delta)
    {
        if (addPercentage > 0 || levelUp)
        {
            
            //因为不同比例可能都会经一个时间点执行完 应当把剩下的比例合并执行掉
            //通过合并执行来实现此需求

            float speed = 3f;
            // Speed is measured in bar fractions per second: 3, 6, 9 and so on, capped at 20 from
            // speedLevel 6 upward. For example, 2.4 queued gives speedLevel 2, so the speed is 9.
            speed = Math.Min(speed * (speedLevel + 1), 20);

            float cost = speed * delta;

            // This flag was set on the previous frame's fill, so the full bar stays visible for
            // one frame before it resets to empty.
            if(levelUp)
            {
                SetPercent(0);
                if (levelUpCallback != null)
                    levelUpCallback();
                levelUp = false;
            }

            bool lastMerge = false;
            
            // On the final step, consume exactly what remains.
            if(addPercentage - cost <=0)
            {
                cost = addPercentage;
                lastMerge = true;
            }
       
            // Clamp at the end of the bar. With percentage 0.8, 0.5 queued and cost 0.5, cost
            // becomes 0.2, the bar fills, 0.3 stays queued and a level-up is scheduled, so the
            // finish callback waits.
            if (percentage + cost >= 1f)
            {
                cost = 1f - percentage;
                SetPercent(1f);
                if (addPercentage > cost)
                {
                    lastMerge = false;
                    levelUp = true;
                }  
            }
            else
            {
                SetPercent(percentage + cost);
            }
            
            addPercentage -= cost;

            if (lastMerge && addAnimeFinishCallback!=null)
            {
                addAnimeFinishCallback();
            }
         
        }

    }
}
