using UnityEngine;

public class GemItemFrame : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite icon;
    public UILabel countLabel;
    public UILabel descriptionLabel;

    /// <summary>
    /// All four fields are written every call, so each label must be assigned.
    /// </summary>
    public void SetItemType(string name, string description, string iconStr, int count)
    {
        nameLabel.text = name;
        descriptionLabel.text = description;
        countLabel.text = count.ToString();
        icon.spriteName = iconStr;
    }

    void Awake()
    {

        XDataGemItemFrame c = GetComponent<XDataGemItemFrame>();
        if (null != c)
        {
            this.enabled = c.enabled;
            nameLabel = c.nameLabel;
            icon = c.icon;
            countLabel = c.countLabel;
            descriptionLabel = c.descriptionLabel;
        }
    }
}
