/*
 * Shows a hero's name and level, at most one of two indicator objects, and a row of heart icons
 * for remaining life. SetData gives the first life hearts the full sprite and the rest the empty
 * one. With four icons and a life of 2, icons 0 and 1 are full and icons 2 and 3 are empty. Awake
 * copies the widget references from the sibling XData component.
 */
using UnityEngine;

public class HeroUIItem : MonoBehaviour {

    private const string FullBloodSpriteName = "icon_heart01";
    private const string EmptyBloodSpriteName = "icon_heart02";

    public UILabel LevelLabel;
    public GameObject SelfIndicatorObj;
    public GameObject SelectedIndicatorObj;

    public enum IndicatorStatus
    {
        None,
        Self,
        Selected
    }


    public UISprite[] BloodIcons;

    
    public void SetData(int life, int level, string name, IndicatorStatus indicatorStatus)
    {
        LevelLabel.text = name + " LV. " + level;

        // None hides both indicators; each of the other statuses shows exactly one.
        switch(indicatorStatus)
        {
            case IndicatorStatus.None:
                {
                    SelfIndicatorObj.SetActive(false);
                    SelectedIndicatorObj.SetActive(false);
                }
                break;
            case IndicatorStatus.Self:
                {
                    SelfIndicatorObj.SetActive(true);
                    SelectedIndicatorObj.SetActive(false);
                }
                break;
            case IndicatorStatus.Selected:
                {
                    SelfIndicatorObj.SetActive(false);
                    SelectedIndicatorObj.SetActive(true);
                }
                break;
        }

        // The icon count also bounds this loop, so a life above it simply fills every heart.
        for (int i = 0; i < life && i < BloodIcons.Length; i++)
        {
            BloodIcons[i].spriteName = FullBloodSpriteName;
        }
        // Starts at life clamped to zero, so a negative life empties every heart; a life at or above the icon
        // count skips this loop.
        for (int i = Mathf.Max(life, 0); i < BloodIcons.Length; i++)
        {
            BloodIcons[i].spriteName = EmptyBloodSpriteName;
        }


    }
    private void Awake()
    {
        XDataHeroUIItem xDataItem = GetComponent<XDataHeroUIItem>();
        if (xDataItem != null)
        {
            enabled = xDataItem.enabled;

            LevelLabel = xDataItem.LevelLabel;
            SelfIndicatorObj = xDataItem.SelfIndicatorObj;
            SelectedIndicatorObj = xDataItem.SelectedIndicatorObj;
            BloodIcons = xDataItem.BloodIcons;
        }
    }

}
