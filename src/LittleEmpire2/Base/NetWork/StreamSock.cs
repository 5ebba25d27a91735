/*
 * Runs one blocking TCP client connection with two background threads. One thread reads bytes and
 * cuts them into NetMsg frames; the other batches queued NetMsg objects into frames and writes
 * them. Each frame is a 4-byte big-endian total length that counts the whole frame, then a 4-byte
 * big-endian id, then the payload. The calling thread exchanges data with the threads through
 * locked send and receive queues and through two error fields that the threads set and the getters
 * read and reset. Close raises a flag that makes the getters inert and the thread loops exit, then
 * shuts the socket and clears queues, buffers and errors.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.Base.NetWork
{
    /// <summary>
    /// Holds a byte array together with a count of the bytes in use.
    /// </summary>
    class TempBuffer
    {
        public byte[] Buffer
        {
            get;
            set;
        }

        public int Bytes
        {
            get;
            set;
        }
    }

    public class StreamSock
    {
        #region attribute
        /// <summary>
        /// Caps one received frame and one outbound batch, so a frame whose total length exceeds
        /// 32768 bytes is rejected in either direction.
        /// </summary>
        private const int BufferSize = 32768;
        /// <summary>
        /// Blocking Send calls give up after 10 seconds with a SocketException.
        /// </summary>
        private const int SendTimeoutMill = 10000;
        /// <summary>
        /// Each thread polls for 10 microseconds, then sleeps 1 ms on every pass.
        /// </summary>
        private const int PollMicroSeconds = 10;

        /// <summary>
        /// Set by Close and cleared by a successful Connect. While it is true, Send, GetMsg and the
        /// error getters do nothing, and both thread loops end.
        /// </summary>
        private bool close = false;

        private Thread recvThread;
        private Thread sendThread;

        private Socket sock = null;
        /// <summary>
        /// Set by the worker threads, and by Connect on failure; GetSockErrorCode and GetSockExcept
        /// read and reset them, so a newer value overwrites one not yet read.
        /// </summary>
        private SocketError sockError = SocketError.Success;
        private SocketException sockExcept = null;

        private string ip = string.Empty;
        private int port = 0;

        /// <summary>
        /// Holds bytes received but not yet cut into frames; the first recvSize bytes are valid and
        /// always begin at a frame boundary.
        /// </summary>
        private byte[] recvBuffer = new byte[BufferSize];
        /// <summary>
        /// Rebuilt from offset 0 on each OnSend with as many whole frames as fit.
        /// </summary>
        private byte[] sendBuffer = new byte[BufferSize];
        private int recvSize = 0;
        private int sendSize = 0;

        /// <summary>
        /// Both queues are locked on their SyncRoot because the main thread and a worker thread
        /// each use them.
        /// </summary>
        private Queue<NetMsg> sendQueue = new Queue<NetMsg>();
        private Queue<NetMsg> recvQueue = new Queue<NetMsg>();
        private Queue<TempBuffer> recvdQueue = new Queue<TempBuffer>();
        #endregion

        #region method

        public Socket NativeSock
        {
            get
            {
                return sock;
            }
        }

        public string IP
        {
            get
            {
                return ip;
            }
        }

        public int Port
        {
            get
            {
                return port;
            }
        }

        public bool Closed
        {
            get
            {
                return close;
            }
        }

        /// <summary>
        /// Reflects Socket.Connected, which reports the state as of the last I/O operation rather
        /// than a live check.
        /// </summary>
        public bool Connected
        {
            get
            {
                if(sock == null)
                {
                    return false;
                }

                if (!sock.Connected)
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Connects on the calling thread and blocks until the connection succeeds or fails. Only
        /// SocketException is caught; it is stored for the next GetSockExcept and no threads start.
        /// A malformed address string throws out of this method.
        /// </summary>
        public void Connect(string ip, int port)
        {
            try
            {
                IPAddress svrAddr = IPAddress.Parse(ip);
                IPEndPoint svrPoint = new IPEndPoint(svrAddr, port);

                // The target is saved before connecting so that error reports carry it even when
                // the connect fails.
                this.ip = ip;
                this.port = port;

                sockError = SocketError.Success;
                sockExcept = null;
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Keep-alive detects dead peers, and NoDelay turns off Nagle batching so small
                // frames go out at once.
                sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                sock.NoDelay = true;
                sock.SendBufferSize = BufferSize;
                sock.SendTimeout = SendTimeoutMill;
                sock.Blocking = true;
                sock.Connect(svrPoint);

                // This must be cleared before the threads start, or their while (!close) loops
                // would exit at once after an earlier Close.
                close = false;

                recvThread = new Thread(new ThreadStart(Recv));
                recvThread.Start();
                sendThread = new Thread(new ThreadStart(Send));
                sendThread.Start();
            }
            catch (SocketException e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Setting the flag first makes worker threads that hit errors during shutdown log them
        /// instead of storing them.
        /// </summary>
        public void Close()
        {
            close = true;
            DoCloseSock();
        }

        public void Send(NetMsg msg)
        {
            if (close)
            {
                return;
            }

            // Locked because the send thread dequeues from the same queue.
            lock (((ICollection)sendQueue).SyncRoot)
            {
                sendQueue.Enqueue(msg);
            }
        }

        /// <summary>
        /// Returns null when the queue is empty or the socket is closed, so callers loop until they
        /// get null.
        /// </summary>
        public NetMsg GetMsg()
        {
            if (close)
            {
                return null;
            }

            lock (((ICollection)recvQueue).SyncRoot)
            {
                if (recvQueue.Count <= 0)
                {
                    return null;
                }

                return recvQueue.Dequeue();
            }
        }

        public SocketError GetSockErrorCode()
        {
            if (close)
            {
                return SocketError.Success;
            }

            // Read, then reset, so each stored error is returned once.
            SocketError err = sockError;
            sockError = SocketError.Success;
            return err;
        }

        public SocketException GetSockExcept()
        {
            if (close)
            {
                return null;
            }

            SocketException except = sockExcept;
            sockExcept = null;
            return except;
        }

        #endregion

        #region private method
        /// <summary>
        /// Takes the same locks the worker threads use while it empties both queues and zeroes both
        /// buffers.
        /// </summary>
        private void Clear()
        {
            sockError = SocketError.Success;
            sockExcept = null;

            lock (((ICollection)sendQueue).SyncRoot)
            {
                sendQueue.Clear();
            }
            lock (((ICollection)recvQueue).SyncRoot)
            {
                recvQueue.Clear();
            }
            lock (recvBuffer.SyncRoot)
            {
                recvSize = 0;
                Array.Clear(recvBuffer, 0, recvBuffer.Length);
            }
            lock (sendBuffer.SyncRoot)
            {
                Array.Clear(sendBuffer, 0, sendBuffer.Length);
            }
        }

        private void DoCloseSock()
        {
            // Clear runs even when no socket exists, so queues and errors are reset on every
            // Close.
            Clear();

            if (sock == null)
            {
                return;
            }
            try
            {
                // Shutdown(Both) stops traffic in both directions before Close releases the
                // socket.
                sock.Shutdown(SocketShutdown.Both);
                sock.Close();

                sock = null;
                ip = string.Empty;
                port = 0;

                sockError = SocketError.Success;
                sockExcept = null;
            }
            catch (SocketException e)
            {
                // If shutting down throws, sock, ip and port keep their values and only the error
                // code is logged.
                if (e.ErrorCode == (int)SocketError.Shutdown)
                {
                    Logger.LogError("close sock which is not connected");
                }
                else
                {
                    Logger.LogError("close error: " + e.ErrorCode);
                }
            }

            sockError = SocketError.Success;
            sockExcept = null;
        }

        private void HandleException(SocketException ex)
        {
            // Keeps only the latest exception; NetMgr reads it on its next Update.
            sockExcept = ex;
        }

        private void HandleError(SocketError err)
        {
            sockError = err;
        }

        /// <summary>
        /// Loops until close is set, polling and reading when connected and sleeping 1 ms on every
        /// pass; other exceptions are logged and the loop continues.
        /// </summary>
        private void Recv()
        {
            Logger.Log("sock recv thread start...");
            while (!close)
            {
                try
                {
                    long t2 = DateTime.Now.Ticks;

                    if (sock == null)
                    {
                        Logger.Log("sock is null by not close");
                    }
                    else if (!Connected)
                    {
                        Logger.LogWarning("sock disconnected by not close");
                    }
                    else
                    {
                        OnRecv();
                    }

                    t2 = DateTime.Now.Ticks - t2;
                    int sleep_mill = 1;
                    if (sleep_mill > 0)
                    {
                        Thread.Sleep(sleep_mill);
                    }
                }
                catch (Exception e)
                {
                    if (e is ThreadAbortException)
                    {
                        Logger.Log("recv thread abort");
                    }
                    else
                    {
                        UnityEngine.Debug.LogException(e);
                    }
                }

            }
            Logger.Log("sock recv thread end normally");
        }

        /// <summary>
        /// Same loop shape as Recv, but calls OnSend to flush queued messages.
        /// </summary>
        private void Send()
        {
            Logger.Log("sock send thread start...");
            while (!close)
            {
                try
                {
                    long t1 = DateTime.Now.Ticks;

                    if (sock == null)
                    {
                        Logger.Log("sock is null by not close");
                    }
                    else if (!Connected)
                    {
                        Logger.LogWarning("sock disconnected by not close");
                    }
                    else
                    {
                        OnSend();
                    }

                    t1 = DateTime.Now.Ticks - t1;
                    int sleep_mill = 1;
                    if (sleep_mill > 0)
                    {
                        Thread.Sleep(sleep_mill);
                    }
                }
                catch (Exception e)
                {
                    if (e is ThreadAbortException)
                    {
                        Logger.Log("send thread abort");
                    }
                    else
                    {
                        UnityEngine.Debug.LogException(e);
                    }
                }
            }
            Logger.Log("sock send thread end normally");
        }

        #endregion

        #region network
        /// <summary>
        /// Reads whatever bytes are ready into the free tail of recvBuffer, then cuts out every
        /// complete frame and queues it for GetMsg.
        /// </summary>
        public virtual void OnRecv()
        {
            try
            {
                // When nothing is readable the method returns before parsing; no complete frame
                // can be waiting, because the previous call already cut out every complete one.
                if (!sock.Poll(PollMicroSeconds, SelectMode.SelectRead))
                {
                    return;
                }

                // After parsing, recvSize is always below BufferSize. Leftovers are either under 4
                // bytes or part of a frame shorter than its length, which is at most 32768, so at
                // least 1 byte of room remains here.
                int bytes = sock.Receive(recvBuffer, recvSize, recvBuffer.Length - recvSize, SocketFlags.None);
                // A zero-byte read means the peer closed; it is logged and reported as an error.
                if (bytes == 0)
                {
                    Logger.LogWarning("read in disconnected sock");
                    HandleError(SocketError.ConnectionReset);
                    return;
                }
                recvSize += bytes;
            }
            catch (SocketException e)
            {
                // Errors during Close are only logged. Otherwise the exception is stored for
                // NetMgr, and bytes already buffered are still parsed below.
                if (close)
                {
                    if (e.ErrorCode == (int)SocketError.Interrupted)
                    {
                        Logger.Log("recv data interrupted");
                    }
                    else if (e.ErrorCode == (int)SocketError.NotSocket)
                    {
                        Logger.Log("recv data in closed sock");
                    }
                    else
                    {
                        Logger.LogError("recv error: " + e.ErrorCode);
                    }
                }
                else
                {
                    HandleException(e);
                }
            }

            while (true)
            {
                if (recvSize < sizeof(Int32))
                {
                    break;
                }

                // The length counts itself and the id: bytes 00 00 00 0C decode to 12, which is a
                // frame with an empty payload, and valid lengths run from 8 to 32768.
                Int32 int_val = BitConverter.ToInt32(recvBuffer, 0);
                Int32 netlen = IPAddress.NetworkToHostOrder(int_val);
                if (netlen < 2 * sizeof(Int32) || netlen > BufferSize)
                {
                    Logger.LogError("invalid len in recv pack: " + netlen);
                    // An impossible length leaves no way to find the next frame boundary, so all
                    // buffered bytes are dropped and MessageSize is reported.
                    lock (recvBuffer.SyncRoot)
                    {
                        recvSize = 0;
                    }
                    HandleError(SocketError.MessageSize);
                    break;
                }
              
                // A partial frame waits for more bytes.
                if (recvSize < netlen)
                {
                    break;
                }

                byte[] idBuffer = new byte[sizeof(Int32)];
                // Example: a netlen of 20 puts the id in bytes 4 to 7 and a 12-byte payload in
                // bytes 8 to 19.
                byte[] dataBuffer = new byte[netlen - 2 * sizeof(Int32)];
                lock (recvBuffer.SyncRoot)
                {
                    System.Array.Copy(recvBuffer, sizeof(Int32), idBuffer, 0, sizeof(Int32));
                    System.Array.Copy(recvBuffer, 2 * sizeof(Int32), dataBuffer, 0, netlen - 2 * sizeof(Int32));
                }
                int_val = BitConverter.ToInt32(idBuffer, 0);
                Int32 len_id = IPAddress.NetworkToHostOrder(int_val);
                NetMsg msg = new NetMsg(len_id, dataBuffer);

                lock (((ICollection)recvQueue).SyncRoot)
                {
                    recvQueue.Enqueue(msg);
                }
                lock (recvBuffer.SyncRoot)
                {
                    // Moves leftover bytes to the front: recvSize 30 and netlen 20 leave 10 bytes
                    // copied to index 0, and the loop checks them for another frame.
                    recvSize -= netlen;
                    if (recvSize > 0)
                    {
                        System.Array.Copy(recvBuffer, netlen, recvBuffer, 0, recvSize);
                    }
                }
            }
        }

        /// <summary>
        /// Packs as many queued messages as fit into sendBuffer as consecutive frames and writes
        /// the batch with blocking sends.
        /// </summary>
        private void OnSend()
        {
            try
            {
                if (!sock.Poll(PollMicroSeconds, SelectMode.SelectWrite))
                {
                    return;
                }
            }
            catch (SocketException e)
            {
                if (close)
                {
                    Logger.LogError("send poll error: " + e.ErrorCode);
                }
                else
                {
                    HandleException(e);
                }
            }

            int send_count = 0;
            int send_size = 0;
            while (true)
            {
                NetMsg msg = null;
                int netlen = 0;
                lock (((ICollection)sendQueue).SyncRoot)
                {
                    if (sendQueue.Count <= 0)
                    {
                        break;
                    }

                    // Example: with a 20000-byte frame and then a 15000-byte frame queued, the
                    // first is packed and the second waits, since together they would need 35000
                    // bytes.
                    msg = sendQueue.Peek();
                    // The 8 header bytes count too, so a 100-byte payload needs 108.
                    netlen = 2 * sizeof(Int32) + msg.Value.Length;
                    // A message that cannot fit stays queued for the next round; one that cannot
                    // fit even an empty buffer is dropped and MessageSize is reported.
                    if (send_size + netlen > BufferSize)
                    {
                        if (send_size == 0)
                        {
                            sendQueue.Dequeue();
                            Logger.LogError("invalid len in send pack: " + netlen);
                            HandleError(SocketError.MessageSize);
                        }
                        break;
                    }
                    msg = sendQueue.Dequeue();
                }

                if (msg == null)
                {
                    break;
                }

                lock (sendBuffer.SyncRoot)
                {
                    // Writes the length, then the id, in network byte order, then the payload,
                    // matching the layout OnRecv parses.
                    Int32 int_val = IPAddress.HostToNetworkOrder(netlen);
                    System.Array.Copy(BitConverter.GetBytes(int_val), 0, sendBuffer, send_size, sizeof(Int32));
                    int_val = IPAddress.HostToNetworkOrder(msg.ID);
                    System.Array.Copy(BitConverter.GetBytes(int_val), 0, sendBuffer, send_size + sizeof(Int32), sizeof(Int32));
                    System.Array.Copy(msg.Value, 0, sendBuffer, send_size + 2 * sizeof(Int32), netlen - 2 * sizeof(Int32));

                }
                send_size += netlen;
                send_count++;
            }

            if (send_size > 0)
            {
                try
                {
                    // Socket.Send may accept fewer bytes than asked, so the loop resends from the
                    // offset reached; e.g. 300 of 500 sent leaves 200 to send from offset 300.
                    int sendedBytes = sock.Send(sendBuffer, 0, send_size, SocketFlags.None);

                    if (sendedBytes < send_size)
                    {
                        int sendtedBefore = sendedBytes;
                        while (sendtedBefore < send_size)
                        {
                            sendedBytes = sock.Send(sendBuffer, sendtedBefore, send_size - sendtedBefore, SocketFlags.None);
                            sendtedBefore += sendedBytes;
                        }
                    }
                }
                catch (SocketException e)
                {
                    // Send failures during Close are logged; otherwise the exception is stored for
                    // NetMgr.
                    if (close)
                    {
                        Logger.LogError("send error: " + e.ErrorCode);
                    }
                    else
                    {
                        HandleException(e);
                    }
                }
            }
        }
        #endregion
    }
}
