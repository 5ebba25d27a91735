/*
 * Battle report detail button with no fields of its own; waking it only binds its class name and
 * game object with the CodeUpdateManager singleton.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 战斗报告详情按钮。
    /// </summary>
    public class XDataBattleReportDetailButton : MonoBehaviour
    {

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
}
}
