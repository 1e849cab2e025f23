/*
 * Queues request packets and sends them over a TCP connection that is opened only when packets are
 * waiting and closed again after a quiet period. Update drives the whole cycle under one lock: it
 * connects from NONE, parses replies while CONNECTED, and advances the timer tasks that handle
 * timeouts, cooldowns, idle closing and error delivery. Only one packet is in flight at a time,
 * and it stays at the head of the queue until the receive handler accepts a reply. Failures move
 * the state to COOL_DOWN and retry, and once the retry limit is passed the queue is dropped and
 * the error callback gets the last recorded error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.IO;


using ShareLib;
using ShareLib.MemoryUtil;
using ShareLib.Network.Packet.Headers;
using ShareLib.Network.Packet;



namespace ShareLib.Network.Tcp
{
    /// <summary>
    /// 散発的なTCP通信の完結するクラス
    /// </summary>  
    public class ConnectionlessOriented
    {
        /// <summary>
        ///  TCP通信のエラー種類
        /// </summary>  
        public enum ConnectionlessOrientedError
        {
            NONE = 0,
            UNKOWN,
            FAILED_CONNECT,
            NETWORK_UNSTABLE,
            SERVER_STATE_UNSTABLE,
        };

        /// <summary>
        /// Receives the last recorded error once the retry limit is passed and the queue has been
        /// dropped.
        /// </summary>
        public delegate void CallbackError(ConnectionlessOrientedError error);

        /// <summary>
        /// Gets each complete reply, with the stream positioned where header deserialization
        /// stopped; returning true removes the in-flight request from the queue, and returning
        /// false leaves it at the head to be sent again.
        /// </summary>
        public delegate bool CallbackReceived(PacketBinaryHeader header, MemoryStream receivedStream);

        /// <summary>
        /// Both flags are set together when a packet is sent; SENDING is cleared when the send
        /// completes, SEND_AND_RECEIVE_WAIT only when a reply is parsed, and either one blocks the
        /// next send.
        /// </summary>
        private enum StateFlag
        {
            SENDING = 2,
            SEND_AND_RECEIVE_WAIT = 3,
        };

        private enum ConnectState
        {
            NONE = 0,
            TRY_CONNECT,
            CONNECTED,
            TRY_CLOSE,
            COOL_DOWN,
        };

        /// <summary>
        /// Each value is used as the key of a timer task, so AddWithIgnoreDuplicate and
        /// RemoveAtKeyObject address at most one pending task per kind.
        /// </summary>
        private enum TimeTaskType
        {
            CANCEL_TRY_CONNECT = 0,
            CANCEL_SEND,
            CANCEL_RECEIVE,
            CONECTION_CLOSE,
            COOLDOWN,
            ERROR_DELIVERY,
        };

        public string CurrentHost { private set; get; }
        public int CurrentPort { private set; get; }

        private ConnectionlessOrientedError m_LastConectionError;
        /// <summary>
        /// Identifies the current connect attempt; callbacks and timeouts carrying any other result
        /// are treated as stale.
        /// </summary>
        private IAsyncResult m_TryConnectAsyncResult;
        private int m_CurrentRetryCount;

        private BitFlag32<StateFlag> m_StateFlags;

        private TaskExcuterManager m_TimeTaskManager;
        private ConnectState m_ConnectState;

        /// <summary>
        /// Guards all state below, because the AsyncConnection callbacks arrive outside Update.
        /// </summary>
        private readonly object m_ConnectionLock;
        private LinkedList<IPacketWrapper<PacketBinaryHeader>> m_SendQueue;

        /// <summary>
        /// Number of sent packets still waiting for a reply; while it is positive, the head of
        /// m_SendQueue is the in-flight packet.
        /// </summary>
        private int m_ReserveRemovePacketCount;
        private AsyncConnection m_TcpConection;
        /// <summary>
        /// Accumulates received bytes until ReceivedPacketParsing can cut a whole packet from the
        /// front; it grows when a receive does not fit.
        /// </summary>
        private MemoryWrapper m_ReceivedStream;

        private readonly PacketSerializer<PacketBinaryHeader> m_PacketSerializer;

        private readonly CallbackError m_CallbackErrorHandler;
        private readonly CallbackReceived m_CallbackReceiveHandler;

        private readonly int m_DefaultConnectionBufferSize;
        private readonly int m_DefaultSocketReceiveBufferSize;

        private readonly double m_DefaultTimeoutSecond;

        private readonly double m_RetryCooldownTimeSecond;
        private readonly double m_KeepConnectionTimeSecond;

        private readonly int m_RetryLimitCount;


        public ConnectionlessOriented(string host, int port, int conectionBufferSize, int socketReceiveBufferSize, double networkTimeoutSecond, double retryCooldownTimeSecond, int retryLimitCount, double keepConnectionTimeSecond, PacketSerializer<PacketBinaryHeader> packetSerializer, CallbackReceived callbackReceiveHandler, CallbackError callbackErrorHandler)
        {
            m_RetryCooldownTimeSecond = retryCooldownTimeSecond;
            m_RetryLimitCount = retryLimitCount;
            m_KeepConnectionTimeSecond = keepConnectionTimeSecond;

            m_CurrentRetryCount = 0;
            m_TryConnectAsyncResult = null;

            m_LastConectionError = ConnectionlessOrientedError.NONE;
            m_StateFlags = new BitFlag32<StateFlag>();
            m_ReceivedStream = new MemoryWrapper(new byte[conectionBufferSize], 0, conectionBufferSize);
            m_TimeTaskManager = new TaskExcuterManager();
            m_SendQueue = new LinkedList<IPacketWrapper<PacketBinaryHeader>>();

            m_PacketSerializer = packetSerializer;

            m_CallbackErrorHandler = callbackErrorHandler;
            m_CallbackReceiveHandler = callbackReceiveHandler;


            CurrentHost = host;
            CurrentPort = port;

            m_ConnectionLock = new object();

            m_TcpConection = null;
            m_ConnectState = ConnectState.NONE;

            m_DefaultConnectionBufferSize = conectionBufferSize;
            m_DefaultSocketReceiveBufferSize = socketReceiveBufferSize;
            m_DefaultTimeoutSecond = networkTimeoutSecond;

            m_ReserveRemovePacketCount = 0;
        }

        /// <summary>
        /// Closes the connection that is still held when the object is finalized.
        /// </summary>
        ~ConnectionlessOriented()
        {
            if (m_TcpConection != null)
                m_TcpConection.Close();
            m_TcpConection = null;
        }

        /// <summary>
        /// Puts a packet ahead of the others, but behind an in-flight head so that the reply still
        /// removes the right node.
        /// </summary>
        public bool ReserveFrontSend(IPacketWrapper<PacketBinaryHeader> packet)
        {
            lock (m_ConnectionLock)
            {
                if (0 < m_ReserveRemovePacketCount && m_SendQueue.First != null)
                    m_SendQueue.AddAfter(m_SendQueue.First, packet);
                else
                    m_SendQueue.AddFirst(packet);
                StartSend();
                return true;
            }
        }

        /// <summary>
        /// Always returns true; sending begins at once only when a connection exists, otherwise the
        /// next Update connects.
        /// </summary>
        public bool ReserveSend(IPacketWrapper<PacketBinaryHeader> packet)
        {
            lock (m_ConnectionLock)
            {
                m_SendQueue.AddLast(packet);
                StartSend();
            }
            return true;
        }


        /// <summary>
        /// Must be called regularly; deltaTime is passed to the timer tasks, so it must be in the
        /// same unit as the second-based timeouts.
        /// </summary>
        public void Update(double deltaTime)
        {
            lock (m_ConnectionLock)
            {
                switch (m_ConnectState)
                {
                    case ConnectState.NONE:
                        {
                            // Connecting happens only on demand, so an empty queue keeps the
                            // object disconnected.
                            if (0 < m_SendQueue.Count)
                            {
                                Connect();
                            }
                        }
                        break;
                    case ConnectState.TRY_CONNECT:
                        break;
                    case ConnectState.CONNECTED:
                        {
                            // At most one reply is parsed per call; once one is parsed, its
                            // receive timeout is dropped and the next queued packet is sent.
                            if (ReceivedPacketParsing())
                            {
                                m_TimeTaskManager.RemoveAtKeyObject((long)TimeTaskType.CANCEL_RECEIVE);
                                StartSend();
                            }
                        }
                        break;
                    case ConnectState.COOL_DOWN:
                        break;
                }

                // Timeout, cooldown and error tasks run here, inside the lock, after the state
                // handling.
                m_TimeTaskManager.Update(deltaTime);
            }
        }

        /// <summary>
        /// Resetting the count means a reply to a packet that is already in flight will no longer
        /// remove anything from the queue.
        /// </summary>
        public void ClearSendQueue()
        {
            lock (m_ConnectionLock)
            {
                m_SendQueue.Clear();
                m_ReserveRemovePacketCount = 0;
            }
        }

        /// <summary>
        /// Clearing the timer tasks also drops a pending CoolDownEnd, so COOL_DOWN is set back to
        /// NONE here by hand.
        /// </summary>
        public void Reset()
        {
            lock (m_ConnectionLock)
            {
                m_CurrentRetryCount = 0;

                m_SendQueue.Clear();
                m_TimeTaskManager.Clear();

                ReleaseConnection();
                if (ConnectState.COOL_DOWN == m_ConnectState)
                    m_ConnectState = ConnectState.NONE;
            }
        }

        /// <summary>
        /// The new address is used on the next Connect; an open connection is closed right away.
        /// </summary>
        public void ChangeHost(string host, int port)
        {
            lock (m_ConnectionLock)
            {
                CurrentHost = host;
                CurrentPort = port;

                ReleaseConnection();
                // Clearing the pending result makes AsyncCallbackCreated treat the old attempt as
                // stale and close its client.
                if (ConnectState.TRY_CONNECT == m_ConnectState)
                {
                    m_TryConnectAsyncResult = null;
                    m_TimeTaskManager.RemoveAtKeyObject((long)TimeTaskType.CANCEL_TRY_CONNECT);
                    m_ConnectState = ConnectState.NONE;
                }
            }
        }


        /// <summary>
        /// Acts only while CONNECTED and returns whether it tore anything down, which the timeout
        /// handlers use to decide whether to record an error and schedule a cooldown.
        /// </summary>
        private bool ReleaseConnection()
        {
            if (ConnectState.CONNECTED == m_ConnectState)
            {
                m_TcpConection.Close();
                m_TcpConection = null;

                m_ConnectState = ConnectState.NONE;
                m_StateFlags.Clear();

                m_ReceivedStream.RemoveAll();
                m_ReserveRemovePacketCount = 0;

                return true;
            }
            return false;
        }


        public bool IsConnected
        {
            get
            {
                lock (m_ConnectionLock)
                {
                    if (m_TcpConection == null)
                        return false;
                    return m_TcpConection.IsConnected();
                }
            }
        }

        /// <summary>
        /// Starts an attempt only from NONE; in any other state it just returns the current state.
        /// </summary>
        private ConnectState Connect()
        {
            lock (m_ConnectionLock)
            {
                if (m_ConnectState == ConnectState.NONE)
                {
                    if (!(m_TcpConection == null))
                        throw new System.InvalidOperationException("ConnectionlessOriented.Connect, m_TcpConection is not released");

                    m_ConnectState = ConnectState.TRY_CONNECT;
                    IAsyncResult tryConnectAsyncResult = AsyncConnection.Create(CurrentHost, CurrentPort, m_DefaultConnectionBufferSize, m_DefaultSocketReceiveBufferSize,
                        AsyncCallbackCreated,
                        AsyncCallbackSendReady,
                        AsyncCallbackReceived,
                        AsyncCallClosed);
                    // a connect that completes at once has called AsyncCallbackCreated already (and may have connected again)
                    if (ConnectState.TRY_CONNECT != m_ConnectState || m_TryConnectAsyncResult != null)
                        return m_ConnectState;
                    m_TryConnectAsyncResult = tryConnectAsyncResult;

                    // A null result from Create is treated as an immediate failure: with no stored
                    // attempt and the state still TRY_CONNECT, AsyncCallbackCreated accepts the
                    // null call and takes the FAILED_CONNECT path.
                    if (m_TryConnectAsyncResult == null)
                    {
                        AsyncCallbackCreated(null, null);
                        return m_ConnectState;
                    }

                    // タイムアウト処理登録
                    TimeTaskExcuter t = new AsyncResultTimeExcuter((long)TimeTaskType.CANCEL_TRY_CONNECT, m_DefaultTimeoutSecond, m_TryConnectAsyncResult, WaitConnectCancel);
                    // If the attempt is not complete when m_DefaultTimeoutSecond has passed,
                    // WaitConnectCancel abandons it.
                    m_TimeTaskManager.AddWithIgnoreDuplicate(t);

                    return m_ConnectState;
                }
                return m_ConnectState;
            }
        }



        /// <summary>
        /// Sends the head packet of the queue, but only when connected and when no earlier packet
        /// is still being sent or waiting for a reply.
        /// </summary>
        private void StartSend()
        {
            if (m_TcpConection == null)
                return;

            if (0 < m_SendQueue.Count)
            {
                if (m_StateFlags.IsEnable(StateFlag.SENDING))
                    return;
                if (m_StateFlags.IsEnable(StateFlag.SEND_AND_RECEIVE_WAIT))
                    return;

                // The packet is not removed here; it stays first until ReceivedPacketParsing
                // accepts its reply.
                IPacketWrapper<PacketBinaryHeader> sendPacket = m_SendQueue.First.Value;

                MemoryStream buffer = new MemoryStream();
                sendPacket.Serialize(m_PacketSerializer, buffer);

                m_StateFlags.SetEnable(StateFlag.SENDING);
                m_StateFlags.SetEnable(StateFlag.SEND_AND_RECEIVE_WAIT);
                IAsyncResult r = m_TcpConection.Send(buffer.GetBuffer(), 0, (int)buffer.Position);
                // Counting the packet marks the head node as in flight, which ReserveFrontSend and
                // ReceivedPacketParsing rely on.
                m_ReserveRemovePacketCount++;


                // タイムアウト処理登録
                TimeTaskExcuter sendTask = new TimeTaskExcuter((long)TimeTaskType.CANCEL_SEND, m_DefaultTimeoutSecond, WaitSendCancel, false);
                // The send timeout is m_DefaultTimeoutSecond; the receive timeout below is twice
                // that, so with 5 seconds the send must finish within 5 and the reply within 10.
                m_TimeTaskManager.AddWithIgnoreDuplicate(sendTask);

                // タイムアウト処理登録
                TimeTaskExcuter receiveTask = new TimeTaskExcuter((long)TimeTaskType.CANCEL_RECEIVE, m_DefaultTimeoutSecond + m_DefaultTimeoutSecond, WaitReceiveCancel, false);
                m_TimeTaskManager.AddWithIgnoreDuplicate(receiveTask);

                // Any pending idle close is cancelled while a request is outstanding.
                m_TimeTaskManager.RemoveAtKeyObject((long)TimeTaskType.CONECTION_CLOSE);
            }
            else
            {
                // With nothing left to send, the connection is closed after
                // m_KeepConnectionTimeSecond unless another send cancels that first.
                if (!m_TimeTaskManager.IsExistTask((long)TimeTaskType.CONECTION_CLOSE))
                {
                    TimeTaskExcuter keepConectionTask = new TimeTaskExcuter((long)TimeTaskType.CONECTION_CLOSE, m_KeepConnectionTimeSecond, KeepConnectionClose, false);
                    m_TimeTaskManager.AddWithIgnoreDuplicate(keepConectionTask);
                }
            }
        }


        /// <summary>
        /// Returns true when one whole packet was taken from the buffer, even if the handler
        /// rejected it.
        /// </summary>
        private bool ReceivedPacketParsing()
        {
            if (m_PacketSerializer.HeaderSize <= m_ReceivedStream.Position)
            {
                using (MemoryStream stream = m_ReceivedStream.GetReadStreamOnWrited())
                {
                    PacketBinaryHeader rowHeader = m_PacketSerializer.HeaderSerializer.Deserialize(stream);
                    int packetSize = rowHeader.m_PacketSize;
                    // m_PacketSize counts the whole packet including its header, so a value below
                    // HeaderSize cannot be framed and the connection is dropped.
                    if (packetSize < m_PacketSerializer.HeaderSize)
                    {
                        // ヘッダーサイズ未満のパケットは解析できないので切断
                        if (ReleaseConnection())
                        {
                            m_LastConectionError = ConnectionlessOrientedError.SERVER_STATE_UNSTABLE;
                            ReserveCooldownTask();
                        }
                        return false;
                    }

                    // The packet is incomplete; the bytes stay buffered and a later Update tries
                    // again.
                    if ((int)stream.Length < packetSize)
                        return false;

                    // Trims the view to this packet; for example, with 20 bytes buffered and a
                    // header giving 12, the handler sees 12 bytes and 8 stay in the buffer.
                    stream.SetLength(packetSize);

                    LinkedListNode<IPacketWrapper<PacketBinaryHeader>> removeSendNode = null;
                    // The node is captured before the handler runs, so only the in-flight packet
                    // can be removed.
                    if (0 < m_ReserveRemovePacketCount)
                    {
                        removeSendNode = m_SendQueue.First;
                    }


                    // The handler gets its own copy, because the buffer's bytes are removed on the
                    // next line before it runs.
                    MemoryStream callbackArg = new MemoryStream();
                    stream.WriteTo(callbackArg);
                    callbackArg.Position = stream.Position;

                    m_ReceivedStream.Remove(packetSize);

                    using (callbackArg)
                    {
                        // Only an accepted reply dequeues the request; a rejected one leaves it
                        // first, to be sent again by the StartSend that Update calls next.
                        if (m_CallbackReceiveHandler(rowHeader, callbackArg))
                        {
                            if (removeSendNode != null)
                            {
                                m_ReserveRemovePacketCount--;
                                m_SendQueue.Remove(removeSendNode);
                            }
                        }
                    }

                    // Clearing the wait flag allows the next send, and a good reply also resets
                    // the retry counter.
                    m_StateFlags.SetDisable(StateFlag.SEND_AND_RECEIVE_WAIT);
                    m_CurrentRetryCount = 0;

                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Handles the end of a connect attempt, where a null client means it failed; results from
        /// abandoned attempts have their client closed.
        /// </summary>
        private void AsyncCallbackCreated(AsyncConnection client, IAsyncResult connectAsyncResult)
        {
            lock (m_ConnectionLock)
            {
                // a connect that completes at once calls back inside Connect, before its result is stored
                if (connectAsyncResult != m_TryConnectAsyncResult && !(m_TryConnectAsyncResult == null && ConnectState.TRY_CONNECT == m_ConnectState))
                {
                    if (client != null)
                    {
                        client.Close();
                    }
                    return;
                }
                if (!(m_TcpConection == null))
                    throw new System.InvalidOperationException("[BUG]ConnectionlessOriented.CallbackCreated, m_TcpConection is not null, duplicate tried connect");
                if (!(ConnectState.TRY_CONNECT == m_ConnectState))
                    throw new System.InvalidOperationException("[BUG]ConnectionlessOriented.CallbackCreated, current state is not TRY_CONNECT");

                m_TryConnectAsyncResult = null;
                m_TimeTaskManager.RemoveAtKeyObject((long)TimeTaskType.CANCEL_TRY_CONNECT);

                // On failure the state goes back to NONE before ReserveCooldownTask, which only
                // acts from NONE.
                if (client == null)
                {
                    m_ConnectState = ConnectState.NONE;
                    m_LastConectionError = ConnectionlessOrientedError.FAILED_CONNECT;

                    ReserveCooldownTask();
                    return;
                }
                // A new connection starts with no flags, an empty buffer and no in-flight packet.
                m_StateFlags.Clear();

                m_ReceivedStream.RemoveAll();
                m_ReserveRemovePacketCount = 0;

                m_TcpConection = client;
                m_ConnectState = ConnectState.CONNECTED;
            }
        }

        /// <summary>
        /// Ends the send timeout for the current connection; the reply wait stays set, so a
        /// non-null result does not trigger another send.
        /// </summary>
        private void AsyncCallbackSendReady(AsyncConnection client, IAsyncResult sendAsyncResult)
        {
            lock (m_ConnectionLock)
            {
                if (client != m_TcpConection)
                    return;

                m_StateFlags.SetDisable(StateFlag.SENDING);
                m_TimeTaskManager.RemoveAtKeyObject((long)TimeTaskType.CANCEL_SEND);

                // A null result makes StartSend run, which sends the head packet if no reply is
                // still awaited.
                if (sendAsyncResult == null)
                {
                    StartSend();
                }
            }
        }


        /// <summary>
        /// Appends raw bytes for ReceivedPacketParsing to frame later, and always returns 0.
        /// </summary>
        private int AsyncCallbackReceived(AsyncConnection client, byte[] buffer, int offset, int receivedSize)
        {
            lock (m_ConnectionLock)
            {
                if (client != m_TcpConection)
                {
                    client.Close();
                    return 0;
                }

                // When the free space is too small, a larger buffer is made and only the unread
                // bytes are carried over.
                if (m_ReceivedStream.GetLeftLength() < receivedSize)
                {
                    // For example, a capacity of 1024 receiving 100 bytes becomes 1124.
                    int resizeNum = m_ReceivedStream.GetCapacity() + receivedSize;
                    MemoryWrapper stream = new MemoryWrapper(new byte[resizeNum], 0, resizeNum);

                    MemoryStream current = m_ReceivedStream.GetReadStreamOnWrited();
                    stream.Write(current.ToArray(), (int)current.Position, (int)(current.Length - current.Position));
                    m_ReceivedStream = stream;
                }

                m_ReceivedStream.Write(buffer, offset, receivedSize);

                return 0;
            }
        }

        /// <summary>
        /// A close of the current connection tears it down and reconnects at once if packets are
        /// still queued.
        /// </summary>
        private void AsyncCallClosed(AsyncConnection client)
        {
            lock (m_ConnectionLock)
            {
                if (client != m_TcpConection)
                    return;

                ReleaseConnection();
                // The in-flight count was reset by ReleaseConnection, so the unanswered head
                // packet is sent again first.
                if (0 < m_SendQueue.Count)
                    Connect();
            }
        }


        /// <summary>
        /// Either schedules a retry after a cooldown or gives up; it works only from NONE and
        /// returns true only when a cooldown was scheduled.
        /// </summary>
        private bool ReserveCooldownTask()
        {
            if (ConnectState.NONE != m_ConnectState)
                return false;

            // The test is strict, so with a limit of 3 four cooldowns are allowed, and the fifth
            // failure in a row, with the counter at 4, gives up.
            if (m_RetryLimitCount < m_CurrentRetryCount)
            {
                // cooldown終わり
                m_CurrentRetryCount = 0;

                m_SendQueue.Clear();

                // The error is handed to the task manager with zero delay instead of calling the
                // handler directly.
                TimeTaskExcuter t = new TimeTaskExcuter((long)TimeTaskType.ERROR_DELIVERY, 0, ErrorDelivery, false);
                m_TimeTaskManager.AddWithIgnoreDuplicate(t);

                return false;
            }

            // COOL_DOWN blocks Update from reconnecting until CoolDownEnd returns the state to
            // NONE.
            m_ConnectState = ConnectState.COOL_DOWN;
            m_CurrentRetryCount++;

            TimeTaskExcuter sendTask = new TimeTaskExcuter((long)TimeTaskType.COOLDOWN, m_RetryCooldownTimeSecond, CoolDownEnd, false);
            m_TimeTaskManager.AddWithIgnoreDuplicate(sendTask);

            return true;
        }

        /// <summary>
        /// Reports m_LastConectionError, the value recorded by the failure that used up the
        /// retries.
        /// </summary>
        private void ErrorDelivery()
        {
            m_CallbackErrorHandler(m_LastConectionError);
        }



        // please call sync method
        private void WaitConnectCancel(IAsyncResult asyncResult)
        {
            // Acts only when the timed-out result is still the current attempt and has not
            // finished, so a connect that already completed is left alone.
            if (asyncResult == m_TryConnectAsyncResult)
            {
                if (!asyncResult.IsCompleted)
                {
                    asyncResult.AsyncWaitHandle.Close();

                    // Dropping the attempt makes its late AsyncCallbackCreated count as stale, so
                    // that client gets closed.
                    m_TryConnectAsyncResult = null;
                    m_ConnectState = ConnectState.NONE;

                    m_LastConectionError = ConnectionlessOrientedError.FAILED_CONNECT;
                    ReserveCooldownTask();
                }
            }
        }

        /// <summary>
        /// Runs when a send is not acknowledged in time; the queue is kept, so the packet is sent
        /// again after the cooldown.
        /// </summary>
        private void WaitSendCancel()
        {
            // 送信待ちのパケットが邪魔なのでバイナリごと切断

            if (ReleaseConnection())
            {
                m_LastConectionError = ConnectionlessOrientedError.NETWORK_UNSTABLE;
                ReserveCooldownTask();
            }
        }

        /// <summary>
        /// Runs when no reply arrives within twice the timeout, and records the failure as the
        /// server's.
        /// </summary>
        private void WaitReceiveCancel()
        {
            // 送信待ちのパケットが邪魔なのでバイナリごと切断

            if (ReleaseConnection())
            {
                m_LastConectionError = ConnectionlessOrientedError.SERVER_STATE_UNSTABLE;
                ReserveCooldownTask();
            }
        }

        /// <summary>
        /// Closes an idle connection without a cooldown, so the next queued packet connects again
        /// from NONE.
        /// </summary>
        private void KeepConnectionClose()
        {
            // 送信待ちのパケットがないので、特にエラー通知しなくてOK。
            if (ReleaseConnection())
            {
                m_LastConectionError = ConnectionlessOrientedError.NONE;
            }
        }

        /// <summary>
        /// Ends the cooldown only if nothing else has changed the state; the next Update then
        /// reconnects if packets are waiting.
        /// </summary>
        private void CoolDownEnd()
        {
            // COOLDOWN中にタスクの走査が変わるとまずいので止める
            if (ConnectState.COOL_DOWN == m_ConnectState)
            {
                m_ConnectState = ConnectState.NONE;
            }
        }
    }
}
