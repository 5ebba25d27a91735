/*
 * Fills one list row with a title, two numbers and a background color. InitiateByData casts its
 * argument to the nested DataItem and hands its fields to InitDate. Awake first takes the widget
 * references from an XDataABdataItem on the same object when one exists.
 */
using UnityEngine;

public class ABdataItem : MonoBehaviour
{
    public UILabel Title;
    public UILabel LeftDate;
    public UILabel RightDate;
    public UISprite BackColorSprite;
    private DataItem item;

    void InitiateByData(object data)
    {
        item = (DataItem)data;
        InitDate(item.text, item.left, item.right, item.color);
        // Turning the object off and on again makes Unity run OnDisable and OnEnable on its
        // components after the labels have changed.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void InitDate(string title, int left, int right, Color color)
    {
        Title.text = title;
        LeftDate.text = left.ToString();
        RightDate.text = right.ToString();
        BackColorSprite.color = color;
    }

    public class DataItem
    {
        public string text;
        public Color color;
        public int left;
        public int right;

        public DataItem(string text, int left, int right, Color color)
        {
            this.text = text;
            this.left = left;
            this.right = right;
            this.color = color;
        }
    }

    void Awake()
    {
        XDataABdataItem baseType = this.GetComponent<XDataABdataItem>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
            Title = baseType.Title;
            LeftDate = baseType.LeftDate;
            RightDate = baseType.RightDate;
            BackColorSprite = baseType.BackColorSprite;
        }
    }
}
