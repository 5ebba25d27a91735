/*
 * Holds a title, a lottery item template with its grid and two next-chapter labels for a chapter
 * reward panel. It registers with the CodeUpdateManager singleton on Awake and has an empty close
 * handler.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAdventurechapterRewardFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnCloseBtn()
    {
    }

    public UILabel TitleLabel;
    public XDataLotteryItem LotteryItem;
    public UIGrid Grid;
    public UILabel NextChapterTitleLabel;
    public UILabel NextChapterOpenLevelLabel;
}
