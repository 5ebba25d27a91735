/*
 * Holds the labels, sprites and indicator objects of a voice chat entry, including download, play
 * and send indicators. Awake registers its GameObject with the CodeUpdateManager singleton, and
 * Start is empty.
 */
using UnityEngine;

public class XDataTalkVoiceItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UILabel Name;
    public UILabel Title;
    public UILabel Text;
    public UISprite Voice;
    public UILabel Dur;
    public UnityEngine.GameObject VGo;
    public UnityEngine.GameObject DownloadWaitingIndicatorObj;
    public UnityEngine.GameObject DownloadIndicatorObj;
    public UnityEngine.GameObject PlayIndicatorObj;
    public UnityEngine.GameObject SendIndicatorObj;
    public UnityEngine.GameObject VipGo;
    public UISprite AvatarIcon;
    public UILabel DateTimeLabel;
}
