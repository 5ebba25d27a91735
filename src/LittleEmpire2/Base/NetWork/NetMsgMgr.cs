/*
 * Dispatches received NetMsg objects to one callback per message id. RecvMsg queues only messages
 * whose id already has a callback. Update later drains the queue in arrival order, calling each
 * callback on the thread that runs Update.
 */
using System;
using System.Collections.Generic;

namespace LittleEmpire2.Base.NetWork
{
    public class NetMsgMgr
    {
        public delegate void HandleCallback(NetMsg msg);

        private Queue<NetMsg> msgQueue;
        private Dictionary<Int32, HandleCallback> handlerMap;

        public NetMsgMgr()
        {
            msgQueue = new Queue<NetMsg>();
            handlerMap = new Dictionary<Int32, HandleCallback>();
        }

        public void Release()
        {

        }

        public void Update()
        {
            HandleMsg();
        }

        public void RegisterMsgHandleCallback(Int32 op, HandleCallback handler)
        {
            // Duplicate ids and null callbacks are logged and rejected, so the first callback for
            // an id stays and every stored callback is non-null.
            if (handlerMap.ContainsKey(op))
            {
                Logger.LogWarning("duplicate msg handler register: " + op);
                return;
            }

            if (handler == null)
            {
                Logger.LogWarning("msg handler is null: " + op);
                return;
            }

            handlerMap.Add(op, handler);
        }

        public void RecvMsg(NetMsg msg)
        {
            // Unknown ids are logged and dropped here, before queueing.
            if (!handlerMap.ContainsKey(msg.ID))
            {
                Logger.LogWarning("unknown msg: " + msg.ID);
                return;
            }
            msgQueue.Enqueue(msg);

        }

        private void HandleMsg()
        {
            // Runs until the queue is empty, so a message queued by a callback during this loop is
            // handled in the same Update.
            while (true)
            {
                if (msgQueue.Count <= 0)
                {
                    break;
                }

                NetMsg msg = msgQueue.Dequeue();
                if (!handlerMap.ContainsKey(msg.ID))
                {
                    Logger.LogWarning("unknown msg: " + msg.ID);
                    continue;
                }

                HandleCallback handler = handlerMap[msg.ID];
                if (handler != null)
                {
                    handler(msg);
                }

            }
        }
    }
}
