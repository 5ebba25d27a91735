/*
 * Fills the name, description, count and icon sprite of a gem item view from plain values; Awake
 * can replace the label and sprite references with those of a sibling XDataGemItemFrame.
 */
using UnityEngine;

public class GemItemFrame : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite icon;
    public UILabel countLabel;
    public UILabel descriptionLabel;

    public void SetItemType(string name, string description, string iconStr, int count)
    {
        nameLabel.text = name;
        descriptionLabel.text = description;
        countLabel.text = count.ToString();
        icon.spriteName = iconStr;
    }

    void Awake()
    {

        XDataGemItemFrame xData = GetComponent<XDataGemItemFrame>();
        if (null != xData)
        {
            this.enabled = xData.enabled;
            nameLabel = xData.nameLabel;
            icon = xData.icon;
            countLabel = xData.countLabel;
            descriptionLabel = xData.descriptionLabel;
        }
    }
}
