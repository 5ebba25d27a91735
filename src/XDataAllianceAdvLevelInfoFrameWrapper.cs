/*
 * Holds references for an alliance adventure level info panel. These include another player's
 * in-battle name and icon, a battle button, level labels, and drop and opponent grids, each paired
 * with a template object. Awake registers with the CodeUpdateManager singleton.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAllianceAdvLevelInfoFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject OtherInBattle;
    public UILabel OtherPlayerName;
    public UISprite OtherPlayerIcon;
    public UnityEngine.GameObject GotoBattleBtn;
    public UILabel Title;
    public UILabel LevelDesc;
    public UILabel ChallengeCount;
    public UIGrid DropGrid;
    public UnityEngine.GameObject DropObj;
    public UIGrid OpponentGrid;
    public UnityEngine.GameObject OpponentObj;
}
