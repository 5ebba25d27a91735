/*
 * One row of a score ranking; Init writes its three strings to the labels unchanged, and Awake
 * takes the labels from a sibling XDataScoreRankListItem.
 */
using UnityEngine;

public class ScoreRankListItem : MonoBehaviour
{
	public UILabel	Rank;
    public UILabel  UserName;
    public UILabel  Score;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The labels must already be assigned, by Awake or the inspector, before Init runs.
    /// </summary>
    public void Init(string rank, string userName, string score)
    {
        Rank.text       = rank;
        UserName.text   = userName;
        Score.text      = score;
    }

private void Awake()
{
var dataScript = GetComponent<XDataScoreRankListItem>();
if (dataScript != null)
{
enabled = dataScript.enabled;
Rank = dataScript.Rank;
UserName = dataScript.UserName;
Score = dataScript.Score;
}
}
}
