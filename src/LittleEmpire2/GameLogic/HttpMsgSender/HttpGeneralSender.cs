/*
 * Sends a sync request when a user token exists and attaches the stored referral source once.
 * Without a token it only logs and sends nothing.
 */
using rpc;
using System;
using LBE;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Network.Http;


namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpGeneralSender
    {
        public static void SendSyncRequest()
        {
            // Only a null token cancels the sync; an empty token string still passes this check.
            if (DataSysUser.Token != null)
            {
                PBSyncMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBSyncMessage>();

                PBBaseMessage baseMessage = new PBBaseMessage();
                baseMessage.action = PBBaseMessage.Action.Sync;
                baseMessage.sync = message;
                if (!string.IsNullOrEmpty(GooglePlatform.ReferSource))
                {
                    baseMessage.sync.request.tracker = GooglePlatform.ReferSource;
                    // ReferSource is cleared right after it is copied, so the tracker goes out
                    // with one sync only.
                    GooglePlatform.ReferSource = null;
                }
                App.HttpManager.SendMessage(baseMessage, new HttpNoErrorMessageBoxCallback(true)); 
            }
            else
                Logger.Log("[Sync Req] Null token detected, sync canceled.");


        }


    }
}
