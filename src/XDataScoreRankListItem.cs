/*
 * Holds rank, user name and score labels, and registers the GameObject with CodeUpdateManager by
 * class name when Awake runs.
 */
using UnityEngine;

public class XDataScoreRankListItem : MonoBehaviour
{
    public UILabel Rank;
    public UILabel UserName;
    public UILabel Score;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
