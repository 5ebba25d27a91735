/*
 * Turns chat answers into events. Distribute raises the matching event for an answer's sync part
 * and for its messageDownload part, so an answer holding both reaches both. CloseConnection raises
 * OnConnectionClose. The null checks skip any event that has no subscriber.
 */
using System;
using com.zenmera.ralrorexserver.proto.chat;

namespace LittleEmpire2.GameLogic.Chat
{
    /// <summary>
    /// Hands the chat server's answers to their listeners by kind, on the game's thread, as
    /// ChatManager reads them.
    /// </summary>
    public class MessageDistributor
    {
        private static MessageDistributor instance;

        public event Action<PBChatBaseMessage> OnSyncMessage;
        public event Action<PBChatBaseMessage> OnDownloadMessage;
        public event Action OnConnectionClose;

        /// <summary>
        /// The first read creates the instance, and there is no lock.
        /// </summary>
        public static MessageDistributor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageDistributor();
                }
                return instance;
            }
        }

        /// <summary>
        /// This lets callers check for the distributor without creating it, since reading Instance
        /// would build one.
        /// </summary>
        public static bool InstanceAvailable()
        {
            return instance != null;
        }

        /// <summary>
        /// An answer that carries only a login, enter or send reply raises no event here.
        /// </summary>
        public void Distribute(PBChatBaseMessage message)
        {
            if (message.sync != null && OnSyncMessage != null)
            {
                OnSyncMessage(message);
            }
            if (message.messageDownload != null && OnDownloadMessage != null)
            {
                OnDownloadMessage(message);
            }
        }

        public void CloseConnection()
        {
            if (OnConnectionClose != null)
            {
                OnConnectionClose();
            }
        }
    }
}
