/*
 * Collects decoded PBBaseMessage replies in one FIFO queue and, on the thread that calls Update,
 * hands each to the single handler registered for its action. Replies arrive either as raw bytes
 * that decode into one or more messages, or already decoded. Both paths wrap them in HttpMsg and
 * append them to the same queue, so dispatch follows arrival order.
 */
using System;
using ProtoBuf;
using System.IO;
using rpc;
using System.Collections.Generic;

using com.zenmera.ralrorex;

namespace LittleEmpire2.Base.NetWork
{
    public class HttpMsgMgr
    {
        public delegate void MsgHandler(PBBaseMessage msg);

        private Queue<HttpMsg> msgQ = new Queue<HttpMsg>();
        private Dictionary<PBBaseMessage.Action, MsgHandler> handlerMap = new Dictionary<PBBaseMessage.Action, MsgHandler>();
        private DataModelSerializer serializer = new DataModelSerializer();

        public HttpMsgMgr()
        {
        }

        public void Start()
        {
        }

        public void Shutdown()
        {

        }

        public void Update()
        {
            HandleMsg();
        }

        public void RegisterHandler(PBBaseMessage.Action action, MsgHandler handler)
        {
            // The first handler registered for an action wins. A later registration is logged and
            // ignored, so call UnRegisterHandler first to replace one.
            if (handlerMap.ContainsKey(action))
            {
                Logger.LogWarning("duplicate handler: " + action);
                return;
            }

            handlerMap.Add(action, handler);
        }

        public void UnRegisterHandler(PBBaseMessage.Action action)
        {
            if (handlerMap.ContainsKey(action))
            {
                handlerMap.Remove(action);
            }
        }

        public void ClearMsgQ()
        {
            msgQ.Clear();
        }

        public void AddMsg(byte[] data)
        {
            try
            {
                MemoryStream stream = new MemoryStream(data);
                // The buffer may carry several messages, each with a Base128 length prefix, and
                // each decoded one is queued in order.
                foreach (PBBaseMessage msg in serializer.DeserializeItems<PBBaseMessage>(stream, PrefixStyle.Base128, 0))
                {
                    msgQ.Enqueue(new HttpMsg(msg, false));
                }
               
            }
            catch (Exception e)
            {
                // On a decode failure the error is logged and net error code 1 is shown; messages
                // queued before the exception stay queued.
                Logger.LogError(e);
                LittleEmpire2.GameLogic.UI.UICommon.ShowNetErrorCode(null, 1);
            }
        }

        /// <summary>
        /// Queues a reply already decoded, as HttpMgr's requests get theirs.
        /// </summary>
        public void AddMsg(PBBaseMessage msg)
        {
            msgQ.Enqueue(new HttpMsg(msg, false));
        }

        private void HandleMsg()
        {
            while (msgQ.Count > 0)
            {
                HttpMsg msg = msgQ.Dequeue();
                // The network-wait indicator is hidden for every dequeued reply, including empty
                // ones and ones with no handler.
                LittleEmpire2.GameLogic.UI.UICommon.HideNetWait();
                if (msg.Message == null)
                {
                    Logger.LogWarning("find empty msg");
                    continue;
                }

                // Replies whose action has no registered handler are dropped without a log entry.
                if (!handlerMap.ContainsKey(msg.Action))
                {
                    continue;
                }

                MsgHandler handler = handlerMap[msg.Action];
                if (handler != null)
                {
                    handler(msg.Message);
                }
            }
        }
    }
}
