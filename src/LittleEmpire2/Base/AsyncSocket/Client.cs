/*
 * Runs an asynchronous TCP client on .NET Begin/End socket calls. Connect closes any old socket,
 * resolves the host through DNS, connects to the first address returned and then calls
 * EstablishCallback. Send queues buffers and writes them one at a time; OnSend resumes partial
 * writes and then starts the next queued buffer. Receive fills one caller-supplied buffer
 * completely before ReceiveCallback is posted to the main thread through MainThreadExecutor. Each
 * failure path ends in OnClose(false), which empties the queue, closes the socket and reports
 * through CloseCallback; Shutdown reports true instead. Except for ReceiveCallback, the callbacks
 * run on whichever thread completes the socket operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace LittleEmpire2.Base.AsyncSocket
{
    public class Client
    {
        /// <summary>
        /// Null until DNS resolves and again after every close; the callbacks treat null as "closed
        /// meanwhile".
        /// </summary>
        Socket socket = null;
        string host;
        int port;
        /// <summary>
        /// True while a BeginSend is outstanding; CheckQueueAndSend starts no new buffer while it
        /// is set.
        /// </summary>
        bool sending = false;

        Queue<byte[]> sendDataQueue = new Queue<byte[]>();

        // outside callback

        // connection established
        public Action EstablishCallback = null;
        // false - non-gracefully
        public Action<bool> CloseCallback = null;
        // the number of buffer sent
        public Action<int> SendCallback = null;
        // the number of buffer received
        public Action<int> ReceiveCallback = null;

        /// <summary>
        /// Buffer currently being written and the count of its bytes already sent.
        /// </summary>
        byte[] sendBuffer;
        int sendBufferIndex = 0;

        /// <summary>
        /// Buffer being filled by Receive and the count of bytes received into it so far.
        /// </summary>
        byte[] receiveBuffer;
        int receiveBufferIndex = 0;

        bool connecting = false;


        public string Host
        {
            get { return this.host; }
        }

        public int Port
        {
            get { return this.port; }
        }

        /// <summary>
        /// Log discards its message; only the calls made through Logger.Log produce output.
        /// </summary>
        static void Log(object message)
        {

        }

        public bool IsConnected
        {
            // Socket.Connected reflects the state as of the last socket operation, not a live
            // check.
            get { return (socket != null) && (socket.Connected); }
        }

        public bool IsConnecting
        {
            get { return this.connecting; }
        }

        public void Connect(string host, int port)
        {
            Log("Client.Connect");

            // Shutdown closes any previous socket and calls CloseCallback(true), even when no
            // connection was open.
            Shutdown();

            this.host = host;
            this.port = port;

            this.sendDataQueue.Clear();
            this.connecting = true;

            try
            {
                // The state object passed here is not read by OnDnsResolved.
                Dns.BeginGetHostEntry(host, new AsyncCallback(OnDnsResolved), socket);
            }
            catch (Exception e)
            {
                Logger.Log("Connection failure: " + e.Message);

                this.connecting = false;
                OnClose(false);
            }
        }

        void OnDnsResolved(IAsyncResult asyncResult)
        {
            try
            {
                IPHostEntry entry = Dns.EndGetHostEntry(asyncResult);
                // Only the first resolved address is tried; an empty list throws here and ends in
                // OnClose(false).
                IPAddress ip = entry.AddressList[0];
                IPEndPoint endpoint = new IPEndPoint(ip, port);

                socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // NoDelay turns off Nagle's algorithm, so small messages go out at once instead of
                // being coalesced.
                socket.NoDelay = true;
                socket.SendBufferSize = 8192;

                socket.BeginConnect(endpoint, new AsyncCallback(OnConnect), socket);
            }
            catch (Exception e)
            {
                Logger.Log("Dns resolve failure: " + e.Message);

                this.connecting = false;
                OnClose(false);
            }
        }

        public void OnConnect(IAsyncResult asyncResult)
        {
            var eventSuccess = true;

            try
            {
                // A null socket means Shutdown or OnClose ran while the connect was pending.
                if (this.socket == null)
                {
                    throw new Exception("Socket has been closed.");
                }

                this.socket.EndConnect(asyncResult);

                Log("Connected to " + this.socket.RemoteEndPoint);
            }
            catch (Exception e)
            {
                Log("OnConnect failure: " + e.Message);

                OnClose(false);
                eventSuccess = false;
            }
            finally
            {
                // connecting is cleared on both success and failure, before EstablishCallback
                // runs.
                this.connecting = false;
            }

            // The callback is invoked outside the try block, so an exception it throws is not
            // turned into a close.
            if (eventSuccess && EstablishCallback != null)
            {
                EstablishCallback();
            }
        }

        public void Send(byte[] buffer)
        {
            lock (this.sendDataQueue)
            {
                // Send may be called from any thread, so the enqueue takes the same lock that
                // CheckQueueAndSend and OnSend use.
                this.sendDataQueue.Enqueue(buffer);
            }

            CheckQueueAndSend();
        }

        void CheckQueueAndSend()
        {
            // While a buffer is in flight, the new one waits; OnSend starts it once the current
            // buffer is fully written. Send runs on the app's thread and OnSend on a socket's, so
            // the queue and the flag are read and set under the queue's lock.
            lock (this.sendDataQueue)
            {
                if (this.sendDataQueue.Count > 0 && !sending)
                {
                    Log("Client: Start sending buffer, queue count: #" + this.sendDataQueue.Count);
                    // SendBuffer sets sending to true while this lock is still held, so a
                    // concurrent caller cannot start a second buffer.
                    SendBuffer(this.sendDataQueue.Dequeue());
                }
                else
                {
                    Log("Client: Sending queued and postponed, queue count: " + this.sendDataQueue.Count + ", sending: " + this.sending);
                }
            }
        }

        void SendBuffer(byte[] buffer)
        {
            // With no socket (not yet connected or already closed), the buffer is dropped and the
            // connection reported closed.
            if (socket == null)
            {
                OnClose(false);
                return;
            }

            try
            {
                sendBuffer = buffer;
                sendBufferIndex = 0;
                sending = true;

                // BeginSend may write only part of the buffer; OnSend sends the rest from
                // sendBufferIndex.
                socket.BeginSend(buffer, sendBufferIndex, buffer.Length - sendBufferIndex, SocketFlags.None, new AsyncCallback(OnSend), socket);

                Log(">>>> Client.SendBuffer, length: " + buffer.Length + ", sending: " + sending);
            }
            catch (Exception e)
            {
                Logger.Log("Send failure: " + e.Message);
                OnClose(false);
            }
        }

        public void OnSend(IAsyncResult asyncResult)
        {
            var eventSuccess = true;
            var bytesWritten = 0;

            // The buffer, its index and the flag are read and set under the queue's lock, which
            // CheckQueueAndSend takes too, so no new buffer starts while this one is handled.
            lock (this.sendDataQueue)
            {
                // The flag is cleared first and set again below only if part of the buffer is
                // still unsent.
                sending = false;
                Log("<<<<< Client.OnSend, sending: " + sending);

                try
                {
                    var newSocket = asyncResult.AsyncState as Socket;
                    if (newSocket != null)
                        bytesWritten = newSocket.EndSend(asyncResult);

                    if (this.socket == null)
                    {
                        throw new Exception("Socket has been closed.");
                    }

                    if (this.sendBuffer == null)
                    {
                        throw new Exception("Send buffer shall not be null");
                    }

                    Log(bytesWritten + " byte(s) sent.");

                    // A write of zero bytes is treated as a dropped connection.
                    if (bytesWritten == 0)
                    {
                        Log("Sent 0 bytes, connection is going to shutdown.");
                        OnClose(false);
                    }

                    sendBufferIndex += bytesWritten;

                    Log("Sent byte(s): " + this.sendBufferIndex + " / " + this.sendBuffer.Length);

                    // Example: for a 10000-byte buffer, a first write of 8192 leaves the index at
                    // 8192, so the remaining 1808 bytes are sent from offset 8192. After the next
                    // OnSend the index reaches 10000, sending stays false, and the next queued
                    // buffer can start.
                    if (sendBufferIndex < sendBuffer.Length)
                    {
                        sending = true;
                        socket.BeginSend(sendBuffer, sendBufferIndex, sendBuffer.Length - sendBufferIndex, SocketFlags.None, new AsyncCallback(OnSend), socket);
                    }
                }
                catch (Exception e)
                {
                    Log("OnSend failure: " + e.Message);
                    this.sendBuffer = null;
                    OnClose(false);
                    eventSuccess = false;
                }
            }

            // SendCallback gets the byte count of this single write, and it runs for each partial
            // write as well as for the last.
            if (eventSuccess)
            {
                if (SendCallback != null)
                {
                    SendCallback(bytesWritten);
                }

                // After a partial write, sending is true again, so this call leaves the queue
                // untouched until the buffer finishes.
                CheckQueueAndSend();
            }
        }

        public void Receive(byte[] buffer)
        {
            try
            {
                if (socket == null)
                {
                    throw new Exception("Socket has been closed.");
                }

                // The buffer's length is the exact number of bytes expected; no callback fires
                // until all of them have arrived.
                receiveBuffer = buffer;
                receiveBufferIndex = 0;

                Log("Begin receive: " + buffer.Length + " byte(s).");

                socket.BeginReceive(buffer, receiveBufferIndex, buffer.Length - receiveBufferIndex, SocketFlags.None, new AsyncCallback(OnReceive), socket);
            }
            catch (Exception e)
            {
                Log("Receive failure: " + e.Message);
                receiveBuffer = null;
                OnClose(false);
            }
        }

        public void OnReceive(IAsyncResult asyncResult)
        {
            var eventSuccess = true;
            var bytesRead = 0;

            try
            {
                var newSocket = asyncResult.AsyncState as Socket;
                if (newSocket != null)
                    bytesRead = newSocket.EndReceive(asyncResult);

                if (receiveBuffer == null)
                {
                    throw new Exception("Receive buffer has been null.");
                }

                if (this.socket == null)
                {
                    throw new Exception("Socket has been closed.");
                }

                // A zero-byte read means the peer closed the connection; it is thrown so that the
                // catch below runs OnClose(false).
                if (bytesRead == 0)
                {
                    Log("Read 0 bytes, something's wrong, about to reconnect.");
                    throw new Exception("Socket read 0 bytes.");
                }

                receiveBufferIndex += bytesRead;

                Log("Read byte(s): " + receiveBufferIndex + " / " + this.receiveBuffer.Length);

                // So far, one buffer expected
                if (receiveBufferIndex < receiveBuffer.Length)
                {
                    eventSuccess = false;

                    // Only part of the buffer has arrived: the callback is held back and reading
                    // continues at the current offset.
                    socket.BeginReceive(receiveBuffer, receiveBufferIndex, receiveBuffer.Length - receiveBufferIndex, SocketFlags.None, new AsyncCallback(OnReceive), socket);
                }
            }
            catch (Exception e)
            {
                Log("OnReceive failure: " + e.Message);

                receiveBuffer = null;
                OnClose(false);
                eventSuccess = false;
            }

            if (eventSuccess && ReceiveCallback != null)
            {
                // The callback runs on the Unity main thread, so MainThreadExecutor must exist in
                // the scene. It gets only the last read's count: a 100-byte buffer arriving as 60
                // then 40 bytes reports 40.
                MainThreadExecutor.Instance.PostExecution(() =>
                {
                    ReceiveCallback(bytesRead);
                });
            }
        }

        public void Shutdown()
        {
            // OnClose calls ShutdownSocketSafely again, which then does nothing because socket is
            // already null.
            ShutdownSocketSafely();
            OnClose(true);
        }

        void ShutdownSocketSafely()
        {
            this.sending = false;

            if (this.socket != null)
            {

                try
                {
                    if (this.socket.Connected)
                    {
                        this.socket.Shutdown(SocketShutdown.Both);
                    }
                    // Errors from Shutdown or Close are swallowed, and the finally block nulls the
                    // socket whatever happens.
                    this.socket.Close();
                }
                catch (Exception e)
                {
                }
                finally
                {
                    this.sending = false;
                    Log("Client.ShutdownSocket: Socket reset to null.");
                    socket = null;
                }
            }
        }

        public void OnClose(bool graceful)
        {
            // Every queued, unsent buffer is dropped.
            this.sendDataQueue.Clear();

            ShutdownSocketSafely();

            if (CloseCallback != null)
            {
                // graceful is true only when the call comes through Shutdown; every failure path
                // passes false.
                CloseCallback(graceful);
            }
        }
    }
}
