/*
 * Shows one gem fragment: its icon, the star row of the gem it builds, and a progress bar of held
 * versus needed pieces. InitItem drives everything. It looks up the fragment config, then the gem
 * config through gemGid, and keeps the view in PbGemFragment for the click handlers. It also wires
 * the bar, plus and icon clicks. Bar and plus clicks send the stored view upward as
 * FragmentBarClick or DropListClick messages.
 */
using UnityEngine;
using config;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class EquipFragmentItem : MonoBehaviour
{
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteBar;
    public UILabel LabelNumber;
    public UILabel LabelDescription;
    public UILabel LabelName;

    /// <summary>
    /// 强化等级
    /// </summary>
    public UILabel level;
    /// <summary>
    /// 星星
    /// </summary>
    public GameObject Star;
    /// <summary>
    /// 星星生成点
    /// </summary>
    public GameObject StarParent;

    /// <summary>
    /// Static, so every instance shares it. AddStar multiplies star x offsets by it, so -40 becomes
    /// -32.
    /// </summary>
    public static float starDisRate = 0.8f;

    /// <summary>
    /// 装备碎片bar点击响应
    /// </summary>
    public GameObject GOClickBar;

    /// <summary>
    /// 装备碎片加号点击响应
    /// </summary>
    public GameObject GOClickPlus;

    public PBViewGemFragment PbGemFragment;

    public void InitItem(PBViewGemFragment pbView)
    {
        PBGemFragmentConf gemFragmentConfig = App.Game.ConfigureMgr.GetGemFragmentConf(pbView.gid);
        PBGemConf gemConfig = App.Game.ConfigureMgr.GetGemConf(gemFragmentConfig.gemGid);
        PbGemFragment = pbView;

        // The reward passed in carries the fragment gid as its type, so the shared icon helper
        // fills the frame, icon, name and description for that gid.
        UIUtils.SetIconFrame(new PBViewReward() { type = pbView.gid }, SpriteIconFrame, SpriteIconFrameBg,
            SpriteIcon, LabelName, null, LabelDescription, null, null, null);

        RefreshStar(gemConfig.quality);

        SetCountBar(pbView, gemFragmentConfig);

        // Assigning onClick replaces any earlier handler, so calling InitItem again does not stack
        // callbacks.
        UIEventListener.Get(GOClickBar).onClick = OnFragmentBarClick;
        UIEventListener.Get(GOClickPlus).onClick = OnPlusClick;
        UIEventListener.Get(SpriteIcon.gameObject).onClick = OnFragmentIconClick;
    }

    private void OnFragmentIconClick(GameObject go)
    {
        UIUtils.OnIconClickShowTips(PbGemFragment.gid, 0);
    }

    private void OnPlusClick(GameObject go)
    {
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(go, "DropListClick", PbGemFragment));
    }

    private void OnFragmentBarClick(GameObject go)
    {
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(go, "FragmentBarClick", PbGemFragment));
    }

    /// <summary>
    /// 设置碎片信息
    /// </summary>
    /// <param name="pbView"></param>
    /// <param name="pbConfig"></param>
    private void SetCountBar(PBViewGemFragment pbView, PBGemFragmentConf pbConfig)
    {
        var count = pbView.count;
        var total = pbConfig.needCount;
        // 进度条气泡
        var tweenArray = SpriteBar.gameObject.GetComponents<UITweener>();
        if (tweenArray != null)
        {
            foreach (var tween in tweenArray)
            {
                // The bubble tweens restart only when count is strictly greater than total. At
                // exactly total, the label below already switches text but the tweens stay off.
                tween.enabled = count > total;
                if (tween.enabled)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }
        }

        if (count >= total)
        {
            LabelNumber.text = MultilanguageMgr.GetMutiText("text_76");
        }
        else
        {
            LabelNumber.text = count.ToString() + "/" + total.ToString();
        }
        // Width is 188 times the ratio, capped at 188: 4 of 10 gives 75, while 12 of 10 gives 226,
        // which is cut to 188.
        int temp = Mathf.RoundToInt((count / (float)total) * 188f);
        if (temp > 188)
        {
            temp = 188;
        }
        SpriteBar.width = temp;
    }

    private void RefreshStar(int Quality)
    {
        // Old stars are removed first so that repeated calls do not pile up rows.
        NGUITools.DestroyChildren(StarParent.transform);
        switch (Quality)
        {
            case 1:
                {
                    AddStar(new Vector3(-10f, 0f, 0f));
                    AddStar(new Vector3(10f, 0f, 0f));
                }
                break;
            case 2:
                {
                    AddStar(new Vector3(-20f, 0f, 0f));
                    AddStar(new Vector3(0f, 0f, 0f));
                    AddStar(new Vector3(20f, 0f, 0f));
                }
                break;
            case 3:
                {
                    AddStar(new Vector3(-30f, 0f, 0f));
                    AddStar(new Vector3(-10f, 0f, 0f));
                    AddStar(new Vector3(10f, 0f, 0f));
                    AddStar(new Vector3(30f, 0f, 0f));
                }
                break;
            case 4:
            case 5:
                {
                    AddStar(new Vector3(-40f, 0f, 0f));
                    AddStar(new Vector3(-20f, 0f, 0f));
                    AddStar(new Vector3(0f, 0f, 0f));
                    AddStar(new Vector3(20f, 0f, 0f));
                    AddStar(new Vector3(40f, 0f, 0f));
                }
                break;
        }

    }

    private void AddStar(Vector3 pos)
    {
        GameObject temp = Instantiate(Star);
        temp.SetActive(true);
        temp.transform.parent = StarParent.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = new Vector3(pos.x * starDisRate, pos.y, pos.z);
    }

    #region Unity
    /// <summary>
    /// An XDataEquipFragmentItem on the same object overrides every serialized reference, including
    /// PbGemFragment, until InitItem sets it again.
    /// </summary>
    private void Awake()
    {
        var data = GetComponent<XDataEquipFragmentItem>();
        if (data != null)
        {
            this.enabled = data.enabled;
            SpriteIcon = data.SpriteIcon;
            SpriteIconFrame = data.SpriteIconFrame;
            SpriteIconFrameBg = data.SpriteIconFrameBg;
            SpriteBar = data.SpriteBar;
            LabelNumber = data.LabelNumber;
            LabelDescription = data.LabelDescription;
            LabelName = data.LabelName;
            level = data.level;
            Star = data.Star;
            StarParent = data.StarParent;
            GOClickBar = data.GOClickBar;
            GOClickPlus = data.GOClickPlus;
            PbGemFragment = data.PbGemFragment;
        }
    }
    #endregion
}
