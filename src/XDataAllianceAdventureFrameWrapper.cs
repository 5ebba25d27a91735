/*
 * Holds map, island, reset and back button objects and two labels for an alliance adventure
 * screen. Awake registers its GameObject with the CodeUpdateManager singleton, and the OnClose
 * handler has an empty body.
 */
using UnityEngine;

public class XDataAllianceAdventureFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnClose()
    {
    }

    public UnityEngine.GameObject mapBtnsObj;
    public UnityEngine.GameObject ChallengeTimeObj;
    public UnityEngine.GameObject IslandBtnsObj;
    public UnityEngine.GameObject ResetBtn;
    public UnityEngine.GameObject BackBtn;
    public UILabel ChangeTimes;
    public UILabel InstanceTitle;
    public UnityEngine.GameObject BagIndicator;
    public UnityEngine.GameObject HeroIndicator;
}
