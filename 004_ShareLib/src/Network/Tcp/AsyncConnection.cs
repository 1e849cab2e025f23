/*
 * Wraps a TCP socket in an asynchronous client whose events arrive through delegates on callback
 * threads. Create resolves the host, builds a socket and starts the connect. When the connect
 * completes, the created callback gets the connection (or null), the receive loop starts, and
 * send-ready fires once to allow the first send. After that each completed send fires send-ready
 * again, each received chunk goes to the received callback, and a closed or failing socket ends in
 * the closed callback.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ShareLib.Network.Tcp
{
    public class AsyncConnection
    {
        public delegate void CallbackCreated(AsyncConnection client, IAsyncResult connectAsyncResult);
        public delegate void CallbackSendReady(AsyncConnection client, IAsyncResult sendAsyncResult);
        /// <summary>
        /// Receives the connection's single receive buffer, offset always 0, and the byte count
        /// just read. The next receive refills that buffer as soon as the callback returns, so the
        /// data must be copied or consumed inside it.
        /// </summary>
        public delegate int CallbackReceived(AsyncConnection client, byte[] buffer, int offset, int receivedSize);
        public delegate void CallClosed(AsyncConnection client);

        private Socket _socket;
        private byte[] _socketReceiveBuffer;

        private readonly CallbackSendReady _sendReadyHandler;
        private readonly CallbackReceived _receivedHandler;
        /// <summary>
        /// Not readonly because CloseForAsyncThread clears it, so the closed callback runs at most
        /// once.
        /// </summary>
        private CallClosed _closedHandler;

        /// <summary>
        /// Allows a single send in flight: Send sets it, and it is cleared only when EndSend
        /// completes.
        /// </summary>
        private bool _sending;

        public IAsyncResult Send(byte[] buffer, int offset, int size)
        {
            IAsyncResult ret;
            try
            {
                // A send while another is pending returns null without queuing, so callers should
                // wait for the send-ready callback before sending again.
                if (_sending)
                {
                    return null;
                }

                _sending = true;
                ret = _socket.BeginSend(buffer, offset, size, SocketFlags.None, AsyncCallbackSended, _socket);
            }
            catch (SocketException)
            {
                _sending = false;
                ret = null;
            }
            catch (ObjectDisposedException)
            {
                _sending = false;
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// The timeout goes to Socket.Close, which with a positive value waits up to that many
        /// seconds for queued data to be sent. The closed callback is not called from here
        /// directly.
        /// </summary>
        public void Close(int timeout = 0)
        {
            _socket.Close(timeout);
        }

        public bool IsConnected()
        {
            return _socket.Connected;
        }

        #region [Static : Create]
        private static IAsyncResult GetHostAddress(string host)
        {
            IAsyncResult ret;
            try
            {
                ret = Dns.BeginGetHostAddresses(host, (result) =>
                {
                    Dns.EndGetHostAddresses(result);
                }, host);
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Write(Log.LogTypes.EXCEPTION, 0, "AsyncConnection.GetHostAddress, message : {0}, exception : {1}", e.Message, e);
                ret = null;
            }

            return ret;
        }

        private static IAsyncResult CreateConnection(Socket socket, string host, int port, int conectionBufferSize, int socketReceiveBufferSize, CallbackCreated createdResult, CallbackSendReady sendReadyHandler, CallbackReceived receivedHandler, CallClosed closedHandler)
        {
            // The wrapper is built before connecting, so the connect callback can hand it to
            // createdResult and start receiving on it.
            AsyncConnection client = new AsyncConnection(socket, conectionBufferSize, socketReceiveBufferSize, sendReadyHandler, receivedHandler, closedHandler);

            IAsyncResult ret;
            try
            {
                // Connects by host name, so the framework resolves the address again; the address
                // resolved in Create only chose the socket's family.
                ret = socket.BeginConnect(host, port, (result) =>
                {
                    try
                    {
                        socket.EndConnect(result);
                    }
                    catch (SocketException)
                    {
                        socket.Close();
                        client = null;
                        // A connect failure is reported as a null connection together with the
                        // connect result, after the socket is closed.
                        createdResult(null, result);
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        socket.Close();
                        client = null;
                        createdResult(null, result);
                        return;
                    }

                    // createdResult runs before BeginReceive, so the received and send-ready
                    // callbacks never fire before the caller has seen the connection.
                    createdResult(client, result);

                    try
                    {
                        socket.BeginReceive(client._socketReceiveBuffer, 0, client._socketReceiveBuffer.Length, SocketFlags.None, AsyncCallbackReceived, client);
                    }
                    catch (SocketException)
                    {
                        client.CloseForAsyncThread();
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        client.CloseForAsyncThread();
                        return;
                    }
                    client._sendReadyHandler(client, null);
                }, socket);
            }
            catch (SocketException)
            {
                // When BeginConnect fails synchronously, the socket is closed and null is
                // returned; createdResult is not called in that case.
                socket.Close();
                ret = null;
            }
            catch (Exception)
            {
                socket.Close();
                ret = null;
            }

            return ret;
        }

        public static IAsyncResult Create(string host, int port, int conectionBufferSize, int socketReceiveBufferSize, CallbackCreated createdResult, CallbackSendReady sendReadyHandler, CallbackReceived receivedHandler, CallClosed closedHandler)
        {
            IPAddress[] addressList = null;
            ManualResetEvent resolved = new ManualResetEvent(false);
            try
            {
                IAsyncResult result = Dns.BeginGetHostAddresses(host, (temp) =>
                {
                    try
                    {
                        addressList = Dns.EndGetHostAddresses(temp);
                    }
                    catch (SocketException)
                    {
                        addressList = null;
                    }
                    finally
                    {
                        resolved.Set();
                    }
                }, host);

                // Blocks the calling thread for up to 1000 ms while DNS resolves; on timeout no
                // socket is created and null is returned.
                if (false == resolved.WaitOne(1000))
                {
                    Log.Logger.Instance.Write(Log.LogTypes.WARNING, 0, "AsyncConnection.Create, BeginGetHostAddresses AsyncWaitHandle Timeout");
                    return null;
                }

                if (false == result.IsCompleted)
                {
                    Log.Logger.Instance.Write(Log.LogTypes.WARNING, 0, "AsyncConnection.Create, BeginGetHostAddresses IsCompleted false");
                    return null;
                }
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Write(Log.LogTypes.EXCEPTION, 0, "AsyncConnection.Create, BeginGetHostAddresses, message : {0}, exception : {1}", e.Message, e);
                return null;
            }

            Socket connection = null;
            string targetIp = string.Empty;
            try
            {
                // With no resolved address the socket falls back to IPv4; otherwise it follows the
                // first address, so a list starting with an IPv6 address gives an IPv6 socket.
                if (null == addressList || 0 == addressList.Length)
                {
                    connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    connection = new Socket(addressList[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    targetIp = addressList[0].ToString();
                }
            }
            catch (Exception e)
            {
                Log.Logger.Instance.Write(Log.LogTypes.EXCEPTION, 0, "AsyncConnection.Create, Create Socket exception, message : {0}, exception : {1}", e.Message, e);
                return null;
            }

            return CreateConnection(connection, host, port, conectionBufferSize, socketReceiveBufferSize, createdResult, sendReadyHandler, receivedHandler, closedHandler);
        }
        #endregion

        private void CloseForAsyncThread()
        {
            // The handler is copied and cleared before closing, so a repeated call still closes
            // the socket but does not invoke the closed callback again.
            CallClosed closedHandler = _closedHandler;
            _closedHandler = null;
            _socket.Close();

            if (null != closedHandler)
            {
                closedHandler(this);
            }
        }

        private void AsyncCallbackSended(IAsyncResult ar)
        {
            Socket socket = ar.AsyncState as Socket;
            try
            {
                // The flag is cleared before the callback, so the send-ready handler can start the
                // next send right away. On a socket error or a disposed socket, nothing further is
                // signalled.
                int sendLength = socket.EndSend(ar);
                _sending = false;
                _sendReadyHandler(this, ar);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static void AsyncCallbackReceived(IAsyncResult asyncResult)
        {
            AsyncConnection client = asyncResult.AsyncState as AsyncConnection;
            try
            {
                // A byte count of zero means the remote side shut down the connection; it is
                // handled like an error and closes this end.
                int rc = client._socket.EndReceive(asyncResult);
                if (rc <= 0)
                {
                    client.CloseForAsyncThread();
                    return;
                }

                client._receivedHandler(client, client._socketReceiveBuffer, 0, rc);

                // The next receive starts only after the handler returns, so received callbacks
                // for one connection never overlap.
                client._socket.BeginReceive(client._socketReceiveBuffer, 0, client._socketReceiveBuffer.Length, SocketFlags.None, AsyncCallbackReceived, client);
            }
            catch (SocketException)
            {
                // Socket errors and a disposed socket all end in CloseForAsyncThread, which is the
                // path that reports the closed callback.
                client.CloseForAsyncThread();
                return;
            }
            catch (ObjectDisposedException)
            {
                client.CloseForAsyncThread();
                return;
            }
        }

        private AsyncConnection(Socket socket, int conectionBufferSize, int socketReceiveBufferSize, CallbackSendReady sendReadyHandler, CallbackReceived receivedHandler, CallClosed closedHandler)
        {
            this._sendReadyHandler = sendReadyHandler;
            this._receivedHandler = receivedHandler;
            this._closedHandler = closedHandler;

            this._socketReceiveBuffer = new byte[socketReceiveBufferSize];

            this._socket = socket;
        }

        ~AsyncConnection()
        {
            this._socket.Close();
        }
    }
}
