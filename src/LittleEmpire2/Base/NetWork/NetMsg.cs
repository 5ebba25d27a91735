/*
 * Pairs an integer message id with its payload bytes; StreamSock frames and parses these, and
 * NetMsgMgr dispatches them by ID.
 */
using System;

namespace LittleEmpire2.Base.NetWork
{
    public class NetMsg
    {
        private Int32 id;
        private byte[] value;

        public NetMsg(Int32 id, byte[] value)
        {
            this.id = id;
            // A null payload becomes an empty array, so Value never returns null.
            if (value == null)
            {
                this.value = new byte[0];
            }
            else
            {
                this.value = value;
            }
        }

        public Int32 ID
        {
            get
            {
                return this.id;
            }
        }

        public byte[] Value
        {
            get
            {
                return this.value;
            }
        }

    }
}
