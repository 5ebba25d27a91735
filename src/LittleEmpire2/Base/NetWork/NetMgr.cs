/*
 * Wraps one StreamSock connection and a NetMsgMgr dispatcher behind a per-frame Update. Each
 * Update passes any stored socket exception, then any stored error code, to the error handlers. It
 * then moves every message the receive thread has queued into NetMsgMgr and dispatches them, so
 * handlers and error callbacks run on the caller's thread. Sending only queues a message for the
 * socket's send thread. Ping timestamps are set through the public properties, reset by
 * CloseServer and read back as PingTime.
 */
using System.Net.Sockets;

namespace LittleEmpire2.Base.NetWork
{
    public class NetMgr
    {
        public delegate void SockErrorHandler(SocketError error, string ip, int port);

        private StreamSock serverSock = new StreamSock();
        private NetMsgMgr msgMgr = new NetMsgMgr();
        /// <summary>
        /// Multicast list of error handlers; it may be empty, in which case errors are only logged.
        /// </summary>
        private event SockErrorHandler errorEvent;

        private string connectedAddr;

        private long lastPingSent;
        private long lastPingReceive;
        private bool isTimeOut;

        public bool ServerConnected
        {
            get
            {
                return this.serverSock.Connected;
            }

        }

        public StreamSock ServerSock
        {
            get
            {
                return this.serverSock;
            }
        }

        public NetMsgMgr NetMsgMgr
        {
            get
            {
                return this.msgMgr;
            }
        }

        public long LastPingSent
        {
            get
            {
                return this.lastPingSent;
            }
            set
            {
                this.lastPingSent = value;
            }
        }

        public long LastPingReceive
        {
            get
            {
                return this.lastPingReceive;
            }
            set
            {
                this.lastPingReceive = value;
            }
        }

        public long PingTime
        {
            get
            {
                // Zero until a receive time is recorded; otherwise the difference in whatever unit
                // callers store, e.g. sent 1000 and received 1250 give 250.
                return this.lastPingReceive == 0 ? 0 :(this.lastPingReceive - this.lastPingSent);
            }
        }

        public bool IsTimeOut
        {
            get
            {
                return this.isTimeOut;
            }
        }

        public void Start()
        {

        }

        public void Shutdown()
        {
            CloseServer();
            msgMgr.Release();
        }

        public void Update()
        {
            // Exceptions are checked before error codes, so one Update can raise two error
            // callbacks; receiving before dispatching lets messages that arrived this frame be
            // handled this frame.
            HandleExcept();
            HandleSockError();
            RecvMsg();
            HandleMsg();
        }

        private void SaveConnectionInfo(string addr, int port)
        {
            connectedAddr = addr;
        }

        public void ConnectServer(string addr, int port)
        {
            Logger.Log("connect server: " + addr + ":" + port);
            serverSock.Connect(addr, port);
            SaveConnectionInfo(addr, port);
        }

        public void ConnectServerBySandbox(string addr, int port, int sandBoxPort)
        {
            serverSock.Connect(addr, port);
            SaveConnectionInfo(addr, port);
        }

        public void CloseServer()
        {
            Logger.Log("close server");
            // Resetting both ping times makes PingTime read 0 until the next reply is recorded;
            // closing the socket also ends its thread loops and discards queued messages and
            // pending errors.
            lastPingSent = 0;
            lastPingReceive = 0;
            serverSock.Close();
        }

        public void RegisterErrorHandler(SockErrorHandler handler)
        {
            // Null is ignored rather than combined into the event.
            if (handler == null)
            {
                return;
            }

            errorEvent += handler;
        }
        public void UnregisterErrorHandler(SockErrorHandler handler)
        {
            if (handler == null)
            {
                return;
            }

            errorEvent -= handler;
        }

        public void SendMsg(int id, byte[] buf)
        {
            SendMsg(new NetMsg(id, buf));
        }

        public void SendMsg(NetMsg msg)
        {
            if (msg == null)
            {
                Logger.LogError("msg is null");
                return;
            }

            // This only queues the message; the socket's send thread frames and writes it later,
            // and a closed socket drops it.
            serverSock.Send(msg);
        }

        private void RecvMsg()
        {
            while (true)
            {
                // Drains everything received so far; NetMsgMgr drops ids that have no handler.
                NetMsg msg = serverSock.GetMsg();
                if (msg == null)
                {
                    break;
                }
                msgMgr.RecvMsg(msg);
            }
        }

        private void HandleMsg()
        {
            msgMgr.Update();
        }
            
        private void HandleSockError()
        {
            // Reading the code also resets it to Success, so each error is reported once.
            SocketError sockError = serverSock.GetSockErrorCode();
            if (sockError == SocketError.Success)
            {
                return;
            }
            Logger.LogError("handle sock error: " + sockError);
            if (errorEvent != null)
            {
                errorEvent(sockError, serverSock.IP, serverSock.Port);
            }
        }

        private void HandleExcept()
        {
            SocketException except = serverSock.GetSockExcept();
            if (except == null)
            {
                return;
            }

            // An exception with ErrorCode 0 is consumed silently. Otherwise its code is passed on
            // as a SocketError, or logged through Unity if no handler is registered.
            if (except.ErrorCode != 0)
            {
                Logger.LogError("sock err in exception: " + except.ErrorCode);
                if (errorEvent != null)
                {
                    errorEvent((SocketError)(except.ErrorCode), serverSock.IP, serverSock.Port);
                }
                else
                {
                    UnityEngine.Debug.LogException(except);
                }
            }
        }
    }
}
