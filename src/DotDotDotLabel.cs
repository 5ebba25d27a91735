/*
 * Fits text into a UILabel's width. When the summed character widths from the label's true type
 * font, each scaled by WidthAdjustRate, exceed that width, the text is cut and three dots are
 * added.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class DotDotDotLabel : MonoBehaviour
{
    private UILabel label;
    public float WidthAdjustRate = 1f;

	void Awake()
	{
		XDataDotDotDotLabel xData = GetComponent<XDataDotDotDotLabel>();
		if (null != xData)
		{
			this.enabled = xData.enabled;
            WidthAdjustRate = xData.WidthAdjustRate;
		}

        label = GetComponent<UILabel>();
	}

    public float GetStringWidth(string text, Font font, int size)
    {
        float total = 0f;
        foreach (char c in text)
        {
            CharacterInfo info;
            font.GetCharacterInfo(c, out info, size);
            total += info.width * WidthAdjustRate;
        }

        return total;
    }

    public void SetText(string text)
    {
        if (GetStringWidth(text, label.trueTypeFont, label.fontSize)
            <= label.width)
        {
            label.text = text;
            return;
        }

        Font f = label.trueTypeFont;
        CharacterInfo dotInfo;
        f.GetCharacterInfo('.', out dotInfo, label.fontSize);
        // Example: a label width of 100, a dot width of 4 and a rate of 1 reserve 12; with
        // characters 10 wide, eight of them reach 92 and a ninth would reach 102, so eight
        // characters plus the dots are shown.
        float result = dotInfo.width * 3f * WidthAdjustRate; // ... width
        int i = 0;
        for (; i < text.Length; i++)
        {
            char c = text[i];
            CharacterInfo info;
            f.GetCharacterInfo(c, out info, label.fontSize);
            // The test here is strict, while the full-width check above accepts an exact fit.
            if (result + info.width * WidthAdjustRate < label.width)
                result += info.width * WidthAdjustRate;
            else
                break;
        }
        label.text = text.Substring(0, i) + (i < text.Length ? "..." : string.Empty);
    }
}
