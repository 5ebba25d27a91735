using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// GameCenterHelper
/// </summary>
public class GameCenterHelper : MonoBehaviour {
    /// <summary>
    /// 登录验证
    /// </summary>
    /// <param name="callback"></param>
    private static void Authenticate(System.Action<bool> callback) {
        // Does nothing when already signed in, so callback is not invoked in that case.
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate(callback);
        }
    }

    /// <summary>
    /// 获取玩家的用户名
    /// </summary>
    private static string PlayerId {
        get {
            // Returns the local user's display name, not its id.
            return Social.localUser.userName;
        }
    }

    /// <summary>
    /// 报告进度
    /// </summary>
    /// <param name="achievementId"></param>
    /// <param name="progress"></param>
    /// <param name="callback"></param>
    private static void ReportProgress(string achievementId, double progress, System.Action<bool> callback) {
        // Unity's Social API takes progress as a percentage from 0 to 100.
        Social.ReportProgress(achievementId, progress, callback);
    }

    /// <summary>
    /// 报告积分
    /// </summary>
    /// <param name="score"></param>
    /// <param name="board"></param>
    /// <param name="callback"></param>
    private static void ReportScore(long score, string board, System.Action<bool> callback) {
        // board is the leaderboard id the score is posted to.
        Social.ReportScore(score, board, callback);
    }

    /// <summary>
    /// 调出成就列表的界面
    /// </summary>
    private static void ShowAchievementsUI() {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// 显示积分榜
    /// </summary>
    private static void ShowLeaderboardUI() {
        Social.ShowLeaderboardUI();
    }
}
