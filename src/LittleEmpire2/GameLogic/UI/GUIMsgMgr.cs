using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Routes GUI messages to the frames: a frame registers its handlers under message name hashes
    /// when it is built and removes them when it is released. Messages are handled at once, in the
    /// order the handlers were registered.
    /// </summary>
    public class GUIMsgMgr
    {
        public delegate void GUIMsgHandler(GUIMsg msg);

        private Dictionary<int, List<GUIMsgHandler>> handlers = new Dictionary<int, List<GUIMsgHandler>>();

        public void RegisterHandler(int msgId, GUIMsgHandler handler)
        {
            List<GUIMsgHandler> list;
            if (!handlers.TryGetValue(msgId, out list))
            {
                list = new List<GUIMsgHandler>();
                handlers.Add(msgId, list);
            }
            list.Add(handler);
        }

        public void UnRegisterHandler(int msgId, GUIMsgHandler handler)
        {
            List<GUIMsgHandler> list;
            if (handlers.TryGetValue(msgId, out list))
            {
                list.Remove(handler);
                if (list.Count == 0)
                {
                    handlers.Remove(msgId);
                }
            }
        }

        public bool IsRegisteredHandler(int msgId)
        {
            return handlers.ContainsKey(msgId);
        }

        /// <summary>
        /// A GUISendUpwardsMsg goes to its sender's object and parents; any other message to the
        /// handlers of its name. A handler may register or remove handlers while it runs.
        /// </summary>
        public void SendMsg(GUIMsg msg)
        {
            if (msg == null)
            {
                return;
            }

            GUISendUpwardsMsg upwards = msg as GUISendUpwardsMsg;
            if (upwards != null)
            {
                if (upwards.Sender != null)
                {
                    upwards.Sender.SendMessageUpwards(upwards.Name, upwards.Param, upwards.Options);
                }
            }
            else
            {
                List<GUIMsgHandler> list;
                if (!handlers.TryGetValue(msg.ID, out list))
                {
                    Logger.LogWarning("GUIMsgMgr: no handler for " + msg.Name);
                    return;
                }
                foreach (GUIMsgHandler handler in list.ToArray())
                {
                    handler(msg);
                }
            }
            // A step of the newbie guide is passed by the message its arrow names, once the frames
            // (or, for an upward message, the sender's object and parents) have handled it.
            NewbieGuideManager.NewbieGuide step = App.Game.NewbieGuideMgr.ActiveNewbieGuide;
            if (step != null && step.mArrow.mGuiMsgName == msg.Name)
            {
                App.Game.NewbieGuideMgr.NextStep();
            }
        }

        public void Clear()
        {
            handlers.Clear();
        }
    }
}
