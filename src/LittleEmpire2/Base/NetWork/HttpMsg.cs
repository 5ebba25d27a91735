/*
 * Wraps a protocol-buffer base message with an isNetWait flag fixed at construction. Action reads
 * the action field from the wrapped message, so a null message throws on access.
 */
using rpc;
using System;

namespace LittleEmpire2.Base.NetWork
{
    public class HttpMsg
    {
        private PBBaseMessage message;
       
        public bool isNetWait;

        public HttpMsg(PBBaseMessage message, bool isNetWait = false)
        {
            this.message = message;
            this.isNetWait = isNetWait;
        }

        public PBBaseMessage.Action Action
        {
            get
            {
                return Message.action;
            }
        }
        public PBBaseMessage Message
        {
            get
            {
                return message;
            }
        }
    }
}
