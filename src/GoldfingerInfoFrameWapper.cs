/*
 * Fills the labels of an info panel and plays its reward effect. SetGoldfingerInfo writes the
 * static texts, and SetEffect replays position and alpha tweens on the total label, and on the
 * multiplier label only when the multiplier is above one. The finish handlers hide each label
 * again after its effect.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class GoldfingerInfoFrameWapper : MonoBehaviour
{

    public UILabel Name;
    public UILabel Desc;
    public UILabel LeftCount;
    public UILabel DiamondNum;
    public UILabel GoldNum;
    public UILabel TotalGoldNum;
    public UILabel GoldTimes;

    /// <summary>
    /// Copies the label references and enabled flag from XDataGoldfingerInfoFrameWapper when
    /// present.
    /// </summary>
    void Awake ()
    {
        XDataGoldfingerInfoFrameWapper data = GetComponent<XDataGoldfingerInfoFrameWapper>();
        if (data != null)
        {
            enabled = data.enabled;
            Name = data.Name;
            Desc = data.Desc;
            LeftCount = data.LeftCount;
            DiamondNum = data.DiamondNum;
            GoldNum = data.GoldNum;
            TotalGoldNum = data.TotalGoldNum;
            GoldTimes = data.GoldTimes;
        }
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetGoldfingerInfo(string name, string desc, int diamondNum, int goldNum, int leftCount)
    {
        Name.text = name;
        Desc.text = desc;
        DiamondNum.text = diamondNum.ToString();
        GoldNum.text = goldNum.ToString();
        LeftCount.text = leftCount.ToString();
    }

    /// <summary>
    /// Each call resets both tweens to their start before playing them forward, so repeated calls
    /// restart the animation. Localized templates get {0} replaced by the number, so totalGold 500
    /// puts 500 in the text.
    /// </summary>
    public void SetEffect(int totalGold, int goldTimes)
    {
        TotalGoldNum.gameObject.SetActive(true);
        TotalGoldNum.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        TotalGoldNum.gameObject.GetComponent<TweenPosition>().PlayForward();
        TotalGoldNum.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        TotalGoldNum.gameObject.GetComponent<TweenAlpha>().PlayForward();
        string str = MultilanguageMgr.GetMutiText("text_1134");
        str = str.Replace("{0}", totalGold.ToString());
        TotalGoldNum.text = str;

        // A goldTimes of 1 or less hides the multiplier label at once instead of animating it.
        if (goldTimes > 1)
        {
            GoldTimes.gameObject.SetActive(true);
            GoldTimes.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
            GoldTimes.gameObject.GetComponent<TweenPosition>().PlayForward();
            GoldTimes.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            GoldTimes.gameObject.GetComponent<TweenAlpha>().PlayForward();
            str = MultilanguageMgr.GetMutiText("text_1135");
            str = str.Replace("{0}", goldTimes.ToString());
            GoldTimes.text = str;
        }
        else
        {
            GoldTimes.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the total label again; SetEffect shows it at the start of each effect.
    /// </summary>
    public void OnTotalGoldFxFinish()
    {
        TotalGoldNum.gameObject.SetActive(false);
    }
    public void OnGoldTimesFxFinish()
    {
        GoldTimes.gameObject.SetActive(false);
    }
}
