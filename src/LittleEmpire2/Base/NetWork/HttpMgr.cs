using rpc;
using System;
using System.Security.Cryptography;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.NetWork;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.Base.NetWork
{
    /// <summary>
    /// Constructing one sets the static instance. The last instance constructed wins, and Instance
    /// is null before any is constructed.
    /// </summary>
    public class HttpMgr
    {
        private static HttpMgr instance = null;
        private readonly HttpMsgMgr msgMgr = new HttpMsgMgr();
        private static Action<PBBaseMessage, PBBaseMessage> sj;

        public HttpMgr()
        {
            instance = this;
        }
        public static HttpMgr Instance
        {
            get
            {
                return instance;
            }
        }        
        /// <summary>
        /// 消息管理器
        /// </summary>
        public HttpMsgMgr MsgMgr
        {
            get
            {
                return msgMgr;
            }
        }
        /// <summary>
        /// The URL switch runs before the reachability check, so it happens even when no network is
        /// available.
        /// </summary>
        public void Start()
        {
            App.HttpManager.SwitchUrlToSSO();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UICommon.ShowMessageBox("There is no avaliable network!");
                return;
            }
        }
        public void Shutdown()
        {
            msgMgr.Shutdown();
        }
        public void ChangeServerURL(string url)
        {
            App.HttpManager.Url = url;
        }

        /// <summary>
        /// Each request overwrites SaveMsg, so only the most recent message is kept for a retry.
        /// </summary>
        public void Request(HttpMsg msg)
        {
            // Kept so that a retry after a network error sends it again.
            if (DataSysNet.Instance != null)
            {
                DataSysNet.Instance.SaveMsg = msg;
            }
            // The reply goes to the message manager, which hands it to the handler HttpMsgFact
            // registered for its action on its next Update.
            App.HttpManager.SendMessage(msg.Message, (req, resp) => msgMgr.AddMsg(resp), true);
        }
    }
}
