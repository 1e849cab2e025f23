/*
 * Runs a TCP client that has one request outstanding at a time. Send queues a single packet,
 * Update connects when needed, and the packet goes out with its body encrypted once a connection
 * exists. Reply bytes collect in a growing buffer; Update cuts off one whole frame, decrypts it
 * and hands it to the receive callback, which frees the client to send again. Timed tasks cancel
 * slow connects, sends and replies and close an idle connection. Errors are recorded under
 * m_ConnectionLock and delivered only from Update.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Collections;
using System.IO;
using ShareLib.Encript.StaticSizeEncripter;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using ShareLib.MemoryUtil;

namespace ShareLib.Network.Tcp
{
    public class ConnectionlessNormal
    {
        public enum ConnectionlessNormalError
        {
            NONE = 0,
            UNKOWN,
            FAILED_CONNECT,
            NETWORK_UNSTABLE,
            SERVER_STATE_UNSTABLE,
        }
        /// <summary>
        /// Called from Update, under the connection lock, once for each recorded error.
        /// </summary>
        public delegate void CallbackError(ConnectionlessNormalError error);
        /// <summary>
        /// Receives the header and a stream holding the whole frame, positioned at the start of the
        /// already decrypted body.
        /// </summary>
        public delegate bool CallbackReceived(PacketBinaryHeader header, MemoryStream receivedStream);
        /// <summary>
        /// SENDING stays set until the connection reports it is ready to send again.
        /// SEND_AND_RECEIVE_WAIT stays set until a reply frame has been parsed, so no second
        /// request goes out before the first is answered.
        /// </summary>
        private enum StateFlag
        {
            SENDING = 2,
            SEND_AND_RECEIVE_WAIT,
        }
        /// <summary>
        /// Keys used to add, find and remove the timed tasks.
        /// </summary>
        private enum TimeTaskType
        {
            CANCEL_TRY_CONNECT = 1,
            CANCEL_SEND,
            CANCEL_RECEIVE,
            CONECTION_CLOSE,
        }
        /// <summary>
        /// Derived on each call from the connection and pending-connect fields; it is never stored.
        /// </summary>
        private enum ConnectState
        {
            NONE = 0,
            TRY_CONNECT,
            CONNECTED,
        }
        //
        private readonly StaticSizeEncripterStore<byte>                                         m_RequestPacketEncripStore;
        private readonly StaticSizeEncripterStore<byte>                                         m_ResponsePacketDecripStore;
        private ConnectionlessNormalError                                                       m_LastConectionError;
        /// <summary>
        /// Non-null while a connect started by Connect is in flight; clearing it makes that
        /// connect's callback no longer match.
        /// </summary>
        private IAsyncResult                                                                    m_TryConnectAsyncResult;
        //
        private BitFlag32<StateFlag>                                                            m_StateFlags;
        /// <summary>
        /// Its tasks advance only by Update's deltaTime, so timeouts pass only while Update is
        /// being called.
        /// </summary>
        private TaskExcuterManager                                                              m_TimeTaskManager;
        /// <summary>
        /// Guards all mutable state. Monitor locks are reentrant, so private helpers that lock
        /// again while their caller holds the lock do not block.
        /// </summary>
        readonly private object                                                                 m_ConnectionLock;
        /// <summary>
        /// Holds at most one packet, because Send refuses while it is non-empty. The packet leaves
        /// it when its send completes, or on an error or Reset.
        /// </summary>
        private Queue<IPacketWrapper<PacketBinaryHeader>>                                       m_SendQueue;
        private AsyncConnection                                                                 m_TcpConection;
        /// <summary>
        /// Bytes received but not yet parsed. It may hold part of a frame or more than one frame,
        /// and it is replaced by a larger buffer when a read does not fit.
        /// </summary>
        private MemoryWrapper                                                                   m_ReceivedStream;
        private readonly PacketSerializer<PacketBinaryHeader>                                   m_RequestPacketSerializer;
        private readonly PacketSerializer<PacketBinaryHeader>                                   m_ResponsePacketSerializer;
        private readonly CallbackError                                                          m_CallbackErrorHandler;
        private readonly CallbackReceived                                                       m_CallbackReceiveHandler;
        private readonly int                                                                    m_DefaultConnectionBufferSize;
        private readonly int                                                                    m_DefaultSocketReceiveBufferSize;
        private readonly double                                                                 m_DefaultTimeoutSecond;
        private readonly double                                                                 m_KeepConnectionTimeSecond;
        //
        public string CurrentHost { get; private set; }
        public int CurrentPort { get; private set; }
        /// <summary>
        /// Nothing connects here; the first connect starts from Update once a packet is queued.
        /// conectionBufferSize is both the initial receive buffer size and the size passed to each
        /// AsyncConnection.
        /// </summary>
        public ConnectionlessNormal(string host, int port, int conectionBufferSize, int socketReceiveBufferSize, double networkTimeoutSecond, double keepConnectionTimeSecond, PacketSerializer<PacketBinaryHeader> requestPacketSerializer, PacketSerializer<PacketBinaryHeader> responsePacketSerializer, CallbackReceived callbackReceiveHandler, CallbackError callbackErrorHandler, StaticSizeEncripterStore<byte> sendPacketEncriptStore, StaticSizeEncripterStore<byte> recvPacketDecriptStore)
        {
            m_RequestPacketEncripStore = sendPacketEncriptStore;
            m_ResponsePacketDecripStore = recvPacketDecriptStore;
            m_KeepConnectionTimeSecond = keepConnectionTimeSecond;
            m_TryConnectAsyncResult = null;
            m_LastConectionError = ConnectionlessNormalError.NONE;
            m_StateFlags = new BitFlag32<StateFlag>(0);
            m_ReceivedStream = new MemoryWrapper(new byte[conectionBufferSize], 0, conectionBufferSize);
            m_TimeTaskManager = new TaskExcuterManager(0);
            m_SendQueue = new Queue<IPacketWrapper<PacketBinaryHeader>>();
            m_RequestPacketSerializer = requestPacketSerializer;
            m_ResponsePacketSerializer = responsePacketSerializer;
            m_CallbackErrorHandler = callbackErrorHandler;
            m_CallbackReceiveHandler = callbackReceiveHandler;
            CurrentHost = host;
            CurrentPort = port;
            m_ConnectionLock = new object();
            m_TcpConection = null;
            m_DefaultConnectionBufferSize = conectionBufferSize;
            m_DefaultSocketReceiveBufferSize = socketReceiveBufferSize;
            m_DefaultTimeoutSecond = networkTimeoutSecond;
        }
        /// <summary>
        /// Closes the connection if the object is collected without Reset or an error having
        /// released it.
        /// </summary>
        ~ConnectionlessNormal()
        {
            if (m_TcpConection != null)
                m_TcpConection.Close(0);
            m_TcpConection = null;
        }
        /// <summary>
        /// Returns false without queueing while a packet is still queued. The packet goes out at
        /// once only if a connection exists and no reply is awaited; otherwise Update connects or
        /// sends it later.
        /// </summary>
        public bool Send(IPacketWrapper<PacketBinaryHeader> packet)
        {
            lock ( m_ConnectionLock )
            {
                // change send for now to previous for handling order
                if (0 < m_SendQueue.Count)
                    return false;
                //
                m_SendQueue.Enqueue(packet);
                StartSend();
            }
            return true;
        }
        /// <summary>
        /// Must be called regularly: it starts connects, parses at most one reply per call, sends
        /// after a reply, advances the timers and delivers errors.
        /// </summary>
        public void Update(double deltaTime)
        {
            lock ( m_ConnectionLock )
            {
                switch(GetCurrentConnectionState())
                {
                case ConnectState.NONE:
                    // a reply that arrived before the peer closed the connection is still handed on
                    if (ReceivedPacketParsing())
                        m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_RECEIVE);
                    else if(0 < m_SendQueue.Count)
                    {
                        Connect();
                    }
                    break;
                case ConnectState.TRY_CONNECT:
                    break;
                // Once a reply is handed on, StartSend either sends the next queued packet or,
                // with an empty queue, starts the idle close timer.
                case ConnectState.CONNECTED:
                    if (ReceivedPacketParsing())
                    {
                        m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_RECEIVE);
                        StartSend();
                    }
                    break;
                }
                //
                m_TimeTaskManager.Update(deltaTime);
                //
                if ( ConnectionlessNormalError.NONE != m_LastConectionError )
                {
                    // Cleared, together with the connect timer, so a connect callback arriving
                    // after the error no longer matches and its connection is closed.
                    m_TryConnectAsyncResult = null;
                    m_TimeTaskManager.Clear();
                    ErrorDelivery();
                }
            }
        }
        /// <summary>
        /// Drops the queued packet and all timers and closes the connection, without recording or
        /// delivering an error.
        /// </summary>
        public void Reset()
        {
            lock( m_ConnectionLock )
            {
                m_SendQueue.Clear();
                m_TimeTaskManager.Clear();
                ReleaseConnection();
            }
        }
        /// <summary>
        /// A connect still in flight to the old host stops matching, because both its result and
        /// its connect timer are dropped. The queued packet is kept, so Update reconnects to the
        /// new host and sends it.
        /// </summary>
        public void ChangeHost(string host, int port)
        {
            lock( m_ConnectionLock )
            {
                CurrentHost = host;
                CurrentPort = port;
                ReleaseConnection();
                m_TryConnectAsyncResult = null;
                m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_TRY_CONNECT);
            }
        }
        public bool IsConnected
        {
            get { lock ( m_ConnectionLock ) {
                    if (m_TcpConection == null)
                        return false;
                    return m_TcpConection.IsConnected();
                } }
        }
        private bool IsTryConnect
        {
            get { lock (m_ConnectionLock) {
                    if (m_TryConnectAsyncResult == null)
                        return false;
                    return true; } }
        }
        /// <summary>
        /// Stays true until Update has delivered a recorded error, so callers can wait on it for a
        /// request's whole round trip.
        /// </summary>
        public bool IsSendQueueOrWaitingReceive
        {
            get { lock ( m_ConnectionLock ) {
                    if (0 < m_SendQueue.Count)
                        return true;
                    if (m_StateFlags.IsEnable(StateFlag.SEND_AND_RECEIVE_WAIT))
                        return true;
                    if (ConnectionlessNormalError.NONE != m_LastConectionError)
                        return true;
                    return false; } }
        }
        //
        private ConnectState GetCurrentConnectionState()
        {
            if(IsConnected)
            {
                return ConnectState.CONNECTED;
            }
            else if ( IsTryConnect )
            {
                return ConnectState.TRY_CONNECT;
            }
            return ConnectState.NONE;
        }
        /// <summary>
        /// Acts only in state NONE, first releasing a closed connection object left from before,
        /// which also drops its unread bytes. The connect timer is added before the connect starts,
        /// so a callback that completes inside Create still finds CANCEL_TRY_CONNECT and is
        /// accepted.
        /// </summary>
        private bool Connect()
        {
            lock ( m_ConnectionLock )
            {
                if(GetCurrentConnectionState() == ConnectState.NONE)
                {
                    if(m_TcpConection != null)
                    {
                        ReleaseConnection();
                    }
                    //
                    TimeTaskExcuter ta = new TimeTaskExcuter((int)TimeTaskType.CANCEL_TRY_CONNECT, m_DefaultTimeoutSecond, WaitConnectCancel, false);
                    m_TimeTaskManager.AddWithIgnoreDuplicate(ta);
                    //
                    m_TryConnectAsyncResult = AsyncConnection.Create(CurrentHost, CurrentPort, m_DefaultConnectionBufferSize, m_DefaultSocketReceiveBufferSize,
                        AsyncCallbackCreated, AsyncCallbackSendReady, AsyncCallbackReceived,AsyncCallClosed
                        );
                    //
                    if ( m_TryConnectAsyncResult == null )
                    {
                        // A null result counts as a failed connect; Update delivers the error.
                        m_LastConectionError = ConnectionlessNormalError.FAILED_CONNECT;
                        return false;
                    }
                    // A connection already stored means the callback ran inside Create, so no
                    // connect is in flight any more.
                    if (m_TcpConection != null)
                    {
                        m_TryConnectAsyncResult = null;
                    }
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Sends the head of the queue only when connected and when neither a send nor a reply is
        /// outstanding; the packet stays queued until the send-ready callback reports completion.
        /// With an empty queue it starts the idle close timer instead.
        /// </summary>
        private void StartSend()
        {
            if (m_TcpConection == null)
                return;
            //
            if (0 < m_SendQueue.Count)
            {
                if(!m_StateFlags.IsEnable(StateFlag.SENDING) && !m_StateFlags.IsEnable(StateFlag.SEND_AND_RECEIVE_WAIT))
                {
                    var packet = m_SendQueue.Peek();
                    MemoryStream stream = new MemoryStream();
                    packet.Serialize(m_RequestPacketSerializer,stream);
                    //
                    if(packet.EncriptType != 0)
                    {
                        if (m_RequestPacketEncripStore == null)
                            throw new InvalidOperationException("ConnectionlessNormal.StartSend, RequestPacketEncripStore is null");
                        // A fresh stream starts at 0, so the body lies from HeaderSize to
                        // Position: HeaderSize 10 and Position 35 encrypt the 25 bytes at 10 to
                        // 34, in the buffer after PacketSize was written.
                        m_RequestPacketEncripStore.Encript(packet.EncriptType,
                            stream.GetBuffer(), m_RequestPacketSerializer.HeaderSize,
                            (int)(stream.Position - m_RequestPacketSerializer.HeaderSize),
                            packet.EncriptKey
                        );
                    }
                    //
                    m_StateFlags.SetEnable(StateFlag.SENDING);
                    m_StateFlags.SetEnable(StateFlag.SEND_AND_RECEIVE_WAIT);
                    //
                    TimeTaskExcuter ta = new TimeTaskExcuter((int)TimeTaskType.CANCEL_SEND, m_DefaultTimeoutSecond, WaitSendCancel, false);
                    m_TimeTaskManager.AddWithIgnoreDuplicate(ta);
                    //
                    TimeTaskExcuter tr = new TimeTaskExcuter((int)TimeTaskType.CANCEL_RECEIVE, m_DefaultTimeoutSecond + m_DefaultTimeoutSecond, WaitReceiveCancel, false);
                    // The reply timer is twice the network timeout (5 s gives 10 s) because it
                    // runs from the start of the send and covers both the send and the reply.
                    m_TimeTaskManager.AddWithIgnoreDuplicate(tr);
                    // a send that completes at once calls AsyncCallbackSendReady here, which removes CANCEL_SEND
                    var asyncResult = m_TcpConection.Send(stream.GetBuffer(), 0, (int)stream.Position);
                    // cancel keep connection
                    m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CONECTION_CLOSE);
                }
            }
            else
            {
                // A running idle timer is left as it is, so the idle period counts from the first
                // time the queue was found empty.
                if(!m_TimeTaskManager.IsExistTask((int)TimeTaskType.CONECTION_CLOSE))
                {
                    TimeTaskExcuter tc = new TimeTaskExcuter((int)TimeTaskType.CONECTION_CLOSE, m_KeepConnectionTimeSecond, KeepConnectionClose, false);
                    m_TimeTaskManager.AddWithIgnoreDuplicate(tc);
                }
            }
        }
        /// <summary>
        /// Takes at most one complete frame from the front of the receive buffer. It returns true
        /// only when that frame reached the receive callback; false means too few bytes so far, or
        /// an invalid size, which records SERVER_STATE_UNSTABLE.
        /// </summary>
        private bool ReceivedPacketParsing()
        {
            if ( m_ResponsePacketSerializer.HeaderSize <= m_ReceivedStream.Position )
            {
                using (MemoryStream mstream = m_ReceivedStream.GetReadStreamOnWrited())
                {
                    PacketBinaryHeader header = m_ResponsePacketSerializer.HeaderSerializer.Deserialize(mstream);
                    //
                    if (header.m_PacketSize < m_ResponsePacketSerializer.HeaderSize || header.m_PacketSize < mstream.Position)
                    {
                        // A size smaller than the header cannot frame a packet, so the stream is
                        // treated as broken and the connection dropped.
                        ErrorProcess(ConnectionlessNormalError.SERVER_STATE_UNSTABLE);
                        return false;
                    }
                    // A frame not yet fully received stays in the buffer for a later Update.
                    if (header.m_PacketSize > mstream.Length)
                        return false;
                    //
                    int dataLen = header.m_PacketSize;
                    //
                    mstream.SetLength(dataLen);
                    // The stream is trimmed to one frame first because WriteTo copies the whole
                    // stream whatever its position. With 50 bytes buffered and a 35-byte frame, 15
                    // bytes stay behind for the next call.
                    MemoryStream packetStream = new MemoryStream(dataLen);
                    // remove except packet data, packet data in holding only
                    mstream.WriteTo(packetStream);
                    // The copy keeps the reader just past the header, where the body starts.
                    packetStream.Position = mstream.Position;
                    //
                    // remove packet on temporary buffer
                    //
                    m_ReceivedStream.Remove(dataLen);
                    //
                    // decript
                    //
                    if (header.EncriptType != 0)
                    {
                        // Only the body is decrypted; the header was read in plain form to get the
                        // type and key.
                        if (m_ResponsePacketDecripStore == null)
                            throw new InvalidOperationException("ConnectionlessNormal.ReceivedPacketParsing, ResponsePacketDecripStore is null");
                        m_ResponsePacketDecripStore.Decript(header.EncriptType,
                            packetStream.GetBuffer(), (int)packetStream.Position,
                            (int)(packetStream.Length - packetStream.Position),
                            header.EntriptKey
                        );
                    }
                    m_CallbackReceiveHandler(header, packetStream);
                    // Clearing the wait flag after the callback lets the following StartSend send
                    // the next packet.
                    m_StateFlags.SetDisable(StateFlag.SEND_AND_RECEIVE_WAIT);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A null client means the connect failed: it is stored as the connection, leaving none,
        /// and then FAILED_CONNECT is recorded.
        /// </summary>
        private void AsyncCallbackCreated(AsyncConnection client, IAsyncResult connectAsyncResult)
        {
            lock ( m_ConnectionLock )
            {
                // a connect that completes at once calls back before Connect has stored its result;
                // any other connect than the one tried now (cancelled, or left by ChangeHost) is stale
                if (!ReferenceEquals(connectAsyncResult, m_TryConnectAsyncResult)
                    && !(m_TryConnectAsyncResult == null && m_TimeTaskManager.IsExistTask((int)TimeTaskType.CANCEL_TRY_CONNECT)))
                {
                    if(client != null)
                    {
                        client.Close(0);
                    }
                    //
                    return;
                }
                //
                if (m_TcpConection != null)
                    throw new InvalidOperationException("[BUG]TcpRequester.CallbackCreated, m_TcpConection is not null, duplicate tried connect");
                ConnectedProcess(client);
                if(client == null)
                {
                    ErrorProcess(ConnectionlessNormalError.FAILED_CONNECT);
                    return;
                }
            }
        }
        /// <summary>
        /// Clears the connect state, the flags and any leftover bytes, so the new connection starts
        /// with no outstanding send or reply.
        /// </summary>
        private void ConnectedProcess(AsyncConnection aconnection)
        {
            m_TryConnectAsyncResult = null;
            m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_TRY_CONNECT);
            m_StateFlags.Clear();
            m_ReceivedStream.RemoveAll();
            m_TcpConection = aconnection;
        }
        /// <summary>
        /// SEND_AND_RECEIVE_WAIT is left set, so the next packet still waits for the reply. A null
        /// result is taken as readiness to send and starts the queued packet; a non-null one as
        /// completion of the head packet's send, which is then dequeued.
        /// </summary>
        private void AsyncCallbackSendReady(AsyncConnection client, IAsyncResult sendAsyncResult)
        {
            lock ( m_ConnectionLock )
            {
                if (m_TcpConection != client)
                    return;
                // resume next send
                m_StateFlags.SetDisable(StateFlag.SENDING);
                // Next packet send
                m_TimeTaskManager.RemoveAtKeyObject((int)TimeTaskType.CANCEL_SEND);
                
                if(sendAsyncResult == null)
                {
                    StartSend();
                }
                else
                {
                    if (0 >= m_SendQueue.Count)
                        throw new InvalidOperationException("[BUG]TcpRequester.CallbackSendReady, empty sending queue");
                    m_SendQueue.Dequeue();
                }
            }
        }
        /// <summary>
        /// Only appends bytes under the lock; parsing waits for Update. Data from any connection
        /// other than the current one closes that connection.
        /// </summary>
        private int AsyncCallbackReceived(AsyncConnection client, byte[] buffer, int offset, int receivedSize)
        {
            lock (m_ConnectionLock)
            {
                if (m_TcpConection != client)
                {
                    client.Close(0);
                    return 0;
                }
                if (m_ReceivedStream.GetLeftLength() < receivedSize)
                {
                    // The new capacity is the old capacity plus the incoming size: 4096 with 100
                    // bytes free and 300 arriving gives 4396. Only the unread bytes are carried
                    // over.
                    int nextCap = m_ReceivedStream.GetCapacity() + receivedSize;
                    MemoryWrapper nextStream = new MemoryWrapper(new byte[nextCap], 0, nextCap);
                    MemoryStream presenceStream = m_ReceivedStream.GetReadStreamOnWrited();
                    nextStream.Write(presenceStream.ToArray(), (int)presenceStream.Position, (int)(presenceStream.Length - presenceStream.Position));
                    m_ReceivedStream = nextStream;
                }
                m_ReceivedStream.Write(buffer, offset, receivedSize);
                return 0;
            }
        }
        /// <summary>
        /// A close while a packet is still queued is an error. If the request was already sent, the
        /// connection object is left in place so Update can still parse a reply that arrived, and
        /// the reply timer covers a reply that never comes.
        /// </summary>
        private void AsyncCallClosed(AsyncConnection client)
        {
            lock ( m_ConnectionLock )
            {
                if (m_TcpConection != client)
                    return;
                //
                if (0 < m_SendQueue.Count)
                {
                    ErrorProcess(ConnectionlessNormalError.NETWORK_UNSTABLE);
                }
            }
        }
        /// <summary>
        /// The error is reset after the callback, so each error is delivered once.
        /// </summary>
        private void ErrorDelivery()
        {
            m_CallbackErrorHandler(m_LastConectionError);
            m_LastConectionError = ConnectionlessNormalError.NONE;
        }
        /// <summary>
        /// Acts only if the connect is still in flight; dropping its result means a later connect
        /// callback no longer matches it.
        /// </summary>
        private void WaitConnectCancel()
        {
            lock ( m_ConnectionLock )
            {
                if (m_TryConnectAsyncResult != null)
                {
                    m_TryConnectAsyncResult.AsyncWaitHandle.Close();
                    m_TryConnectAsyncResult = null;
                    ErrorProcess(ConnectionlessNormalError.FAILED_CONNECT);
                }
            }
        }
        /// <summary>
        /// Fires when the send-ready callback has not removed CANCEL_SEND within the network
        /// timeout.
        /// </summary>
        private void WaitSendCancel()
        {
            ErrorProcess(ConnectionlessNormalError.NETWORK_UNSTABLE);
        }
        /// <summary>
        /// Fires when no reply frame has been parsed within twice the network timeout.
        /// </summary>
        private void WaitReceiveCancel()
        {
            ErrorProcess(ConnectionlessNormalError.SERVER_STATE_UNSTABLE);
        }
        /// <summary>
        /// Idle close after the keep-connection time with an empty queue; it is not reported, so
        /// the error is reset to NONE.
        /// </summary>
        private void KeepConnectionClose()
        {
            ReleaseConnection();
            m_LastConectionError = ConnectionlessNormalError.NONE;
        }
        /// <summary>
        /// The queued packet is dropped, and the caller learns of it only through the error
        /// callback run from Update.
        /// </summary>
        private void ErrorProcess(ConnectionlessNormalError error)
        {
            m_LastConectionError = error;
            ReleaseConnection();
            //
            lock (m_ConnectionLock)
            {
                m_SendQueue.Clear();
            }
        }
        /// <summary>
        /// Also clears the state flags and the unread bytes, so nothing from the closed connection
        /// is parsed later.
        /// </summary>
        private void ReleaseConnection()
        {
            lock ( m_ConnectionLock )
            {
                if (m_TcpConection != null)
                {
                    m_TcpConection.Close(0);
                    m_TcpConection = null;
                }
                m_StateFlags.Clear();
                m_ReceivedStream.RemoveAll();
            }
        }
    }
}
