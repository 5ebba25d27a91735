/*
 * Shows an item's level, a frame and background chosen by quality, and a centred row of stars.
 * SetQuality maps the quality through two static name tables, each capped at its last entry. It
 * applies the frame name to the frame sprite and to all four button states, then rebuilds the
 * stars as quality plus one, at most five. SetStarCount clones StarSprite into StarGrid and shifts
 * the grid from its Awake-time x so the stars stay centred. Awake takes its references from an
 * XDataRichIconView when one is present.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.UnityEx;

public class RichIconView : MonoBehaviour
{
    public UILabel LevelLabel;
    public UISprite IconFrameSprite;
    public UISprite IconBgSprite;
    public UISprite IconSprite;
    public UIButton IconButton;
    public GameObject ArtifactFrameObj;
    public UIGrid StarGrid;
    public UISprite StarSprite;

    public float StarGridBaseX;

    #region Static

    /// <summary>
    /// Indexed by quality. Entry 0 is null, so quality 0 clears the sprite name, and qualities
    /// above 4 reuse the last entry.
    /// </summary>
    static string[] IconFrameNames = new string[]
    {
        null,
        "panel_white",
        "panel_green",
        "panel_blue",
        "panel_purple"
    };

    static string[] IconBgNames = new string[]
    {
        null,
        "icon_baidi",
        "icon_lvdi",
        "icon_landi",
        "icon_zidi"
    };

    public static string GetIconFrameNameOfQulity(int quality)
    {
        return IconFrameNames[Mathf.Min(quality, IconFrameNames.Length - 1)];
    }

    public static string GetIconBgNameOfQuality(int quality)
    {
        return IconBgNames[Mathf.Min(quality, IconBgNames.Length - 1)];
    }

    #endregion

    void Awake()
    {
        var xRichIcon = this.GetComponent<XDataRichIconView>();

        if (xRichIcon != null)
        {
            this.enabled = xRichIcon.enabled;

            this.LevelLabel = xRichIcon.LevelLabel;
            this.IconFrameSprite = xRichIcon.IconFrameSprite;
            this.IconBgSprite = xRichIcon.IconBgSprite;
            this.IconSprite = xRichIcon.IconSprite;
            this.IconButton = xRichIcon.IconButton;
            this.ArtifactFrameObj = xRichIcon.ArtifactFrameObj;
            this.StarGrid = xRichIcon.StarGrid;
            this.StarSprite = xRichIcon.StarSprite;
            this.StarGridBaseX = xRichIcon.StarGridBaseX;
        }

        // The base x is always re-read from the grid's current position, replacing any copied
        // value, so it has to be read before SetStarCount first moves the grid.
        this.StarGridBaseX = (this.StarGrid == null) ? 0 : this.StarGrid.transform.localPosition.x;
    }

    public void SetLevel(int rawLevel)
    {
        if (this.LevelLabel != null)
        {
            // Levels are stored from zero, so rawLevel 0 shows as 1 after the localized prefix.
            this.LevelLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (rawLevel + 1);
        }
    }

    public void SetQuality(int quality)
    {
        if (this.IconFrameSprite != null)
        {
            this.IconFrameSprite.spriteName = GetIconFrameNameOfQulity(quality);
        }

        if (this.IconButton != null)
        {
            // The button uses the frame name for this quality, whether or not a frame sprite is
            // assigned.
            this.IconButton.normalSprite =
                this.IconButton.hoverSprite =
                this.IconButton.disabledSprite =
                this.IconButton.pressedSprite = GetIconFrameNameOfQulity(quality);
        }

        if (this.IconBgSprite != null)
        {
            this.IconBgSprite.spriteName = GetIconBgNameOfQuality(quality);
        }

        // Quality 2 gives 3 stars, and quality 4 or higher gives 5.
        this.SetStarCount(Mathf.Min(quality + 1, 5));
    }

    public void SetStarCount(int count, bool left = false)
    {
        if (this.StarGrid != null && this.StarSprite != null)
        {
            // Old stars are removed first so repeated calls do not pile up. The template is cloned
            // rather than moved, and each clone is activated.
            this.StarGrid.gameObject.RemoveAllChildren();

            for (int i = 0; i < count; i++)
            {
                var starObj = GameObject.Instantiate(this.StarSprite.gameObject);

                starObj.SetActive(true);

                starObj.transform.parent = this.StarGrid.transform;
                starObj.transform.ResetLocalTRS();
            }

            var localPos = this.StarGrid.transform.localPosition;

            if (!left)
            {
                // The grid is shifted right by half of the empty cells: with cellWidth 30,
                // maxPerLine 5 and 3 stars it moves 30 right of the base. With left set, x stays
                // where it is.
                localPos.x = StarGridBaseX + StarGrid.cellWidth * (StarGrid.maxPerLine - count) * 0.5f;
            }

            this.StarGrid.transform.localPosition = localPos;
            this.StarGrid.repositionNow = true;
        }
    }
}
