/*
 * Sends typed request packets as HTTP POSTs and delivers deserialized responses to callbacks from
 * a polling loop. Bind maps each request packet type to a URL under the host. Request fills a
 * fresh header with the current encryption and version values, and a RequestTask serializes the
 * packet, starts the post and is queued in a locked waiting list. Each Update call polls active
 * tasks through CheckExpire, which dispatches the response or error, counts down the timeout,
 * retries and drops finished tasks, then moves the waiting tasks into the active list. Handlers
 * therefore run on the thread that calls Update.
 */
using ShareLib.Cache;
using ShareLib.Log;
using ShareLib.Network.Packet.Headers;
using ShareLib.TimeUtil;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace ShareLib.Network.Http
{
    /// <summary>
    /// HEADER_TYPE needs a parameterless constructor because every Request builds a new header
    /// instance.
    /// </summary>
    public class HttpRequesterForClient<HEADER_TYPE> : IHttpRequesterForClient, IDeltaTimeUpdatable where HEADER_TYPE : IEncriptHeader, IVersionHeader, new()
    {
        /// <summary>
        /// The contents version and both encryption values start at zero until they are set through
        /// their properties. A null unhandledErrorCallback makes caught exceptions be logged and
        /// rethrown instead of reported.
        /// </summary>
        public HttpRequesterForClient(string host, Action<string, Exception> unhandledErrorCallback, IHttpSerializer<HEADER_TYPE> httpRequesterSerializer, IHttpSerializer<HEADER_TYPE> httpResponseSerializer, int logicVersion)
        {
            this.host = host;
            this.httpRequesterSerializer = httpRequesterSerializer;
            this.httpResponseSerializer = httpResponseSerializer;
            this.logicVersion = logicVersion;

            waitUpdateTaskList = new List<IRequestTask>();
            waitUpdateTaskLockObject = new object();

            updateTaskList = new LinkedList<IRequestTask>();
            this.unhandledErrorCallback = unhandledErrorCallback;
            contentsVersion = 0;
            requestEncriptType = 0;
            requestEncriptKey = 0;

            packetToUrlTable = new Dictionary<int, string>();
        }

        /// <summary>
        /// Read each time Request builds a header, so a change affects only requests made
        /// afterwards. Tasks already started keep the value they were serialized with.
        /// </summary>
        public int ContentsVersion
        {
            get { return contentsVersion; }
            set { contentsVersion = value; }
        }
        public byte RequestEncriptType
        {
            get { return requestEncriptType; }
            set { requestEncriptType = value; }
        }
        public byte RequestEncriptKey
        {
            get { return requestEncriptKey; }
            set { requestEncriptKey = value; }
        }
        public Action<string, Exception> UnhandledErrorCallback
        {
            get { return unhandledErrorCallback; }
            set { unhandledErrorCallback = value; }
        }

        /// <summary>
        /// Must be called for each request packet type before that type is requested. The URL is
        /// host and page joined by a slash, e.g. host api and page login give api/login.
        /// </summary>
        public void Bind<REQUEST_PACKET>(string page)
        {
            var hash = StaticType<REQUEST_PACKET>.ObjectDynamicHash;

            var url = string.Format("{0}/{1}", host, page);
            // Dictionary.Add throws ArgumentException if the same packet type is bound twice.
            packetToUrlTable.Add(hash, url);
        }

        /// <summary>
        /// Uses the encryption type and key currently set on this requester.
        /// </summary>
        public void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int retryCount, bool isWeakReferenceHandler)
        {
            Request(requestEncriptType, requestEncriptKey, requestPacket, responseDeliveryObject, responseHandler, errorHandler, timeout, retryCount, isWeakReferenceHandler);
        }
        /// <summary>
        /// retryCount counts extra attempts, so it is passed on as a total try count of retryCount
        /// + 1. For example, retryCount 2 allows the first post plus two more.
        /// </summary>
        public void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(byte encriptType, byte encriptKey, REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int retryCount, bool isWeakReferenceHandler)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                HEADER_TYPE header = new HEADER_TYPE();
                header.EncriptType = encriptType;
                header.EntriptKey = encriptKey;
                header.LogicVersion = logicVersion;
                header.ContentsVersion = contentsVersion;

                RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> requestTask;

                // A weak-reference handler calls its callbacks only while WeakReferenceAction
                // reports them alive, and otherwise reports a broken link. A normal handler
                // invokes them directly. An unbound packet type throws from
                // GetUrlFromRequestPacket here, before any post starts.
                if (isWeakReferenceHandler)
                {
                    requestTask = RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY>.CreateRequestTaskWithWeakReference<REQUEST_PACKET>
                    (
                        GetUrlFromRequestPacket<REQUEST_PACKET>(),
                        header,
                        requestPacket,
                        responseDeliveryObject,
                        httpRequesterSerializer,
                        responseHandler,
                        errorHandler,
                        timeout,
                        retryCount + 1
                    );
                }
                else
                {
                    requestTask = RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY>.CreateRequestTaskWithNormal<REQUEST_PACKET>
                    (
                        GetUrlFromRequestPacket<REQUEST_PACKET>(),
                        header,
                        requestPacket,
                        responseDeliveryObject,
                        httpRequesterSerializer,
                        responseHandler,
                        errorHandler,
                        timeout,
                        retryCount + 1
                    );
                }

                // The task is already posted, but it is only polled after Update moves it from
                // this waiting list into updateTaskList. The lock guards the list shared with
                // Update.
                lock (waitUpdateTaskLockObject)
                    waitUpdateTaskList.Add(requestTask);
            }
        }

        /// <summary>
        /// Must be called repeatedly, each time with the time elapsed since the previous call,
        /// because that drives the timeouts. Tasks queued during a call are first polled on the
        /// next call.
        /// </summary>
        public void Update(TimeSpan deltaTime)
        {
            var node = updateTaskList.First;
            while (node != null)
            {
                bool expire = false;

                try
                {
                    // True means the task is finished and is removed from the active list.
                    expire = node.Value.CheckExpire(deltaTime, httpResponseSerializer, unhandledErrorCallback);
                }
                catch(Exception e)
                {
                    // With no error callback, the exception is logged and rethrown, which leaves
                    // later tasks unpolled and the waiting list undrained for this call. With a
                    // callback, the exception is reported and the failing task is dropped.
                    if(unhandledErrorCallback == null)
                    {
                        Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.Update, Exception : {0}", e.Message);
                        throw;
                    }

                    unhandledErrorCallback("CheckExpire, unhandled exception", e);
                    expire = true;
                }

                // Next is read before Remove, because LinkedList.Remove detaches the node and
                // clears its links, which would end the walk.
                var nextNode = node.Next;
                if(expire == true)
                {
                    var removeValue = node.Value;
                    updateTaskList.Remove(node);
                }

                node = nextNode;
            }

            // Appends queued tasks in the order Request added them, then empties the queue inside
            // the same lock.
            if(0 < waitUpdateTaskList.Count)
            {
                lock (waitUpdateTaskLockObject)
                {
                    var taskCount = waitUpdateTaskList.Count;
                    for (int i = 0; i < taskCount; ++i)
                        updateTaskList.AddLast(waitUpdateTaskList[i]);

                    waitUpdateTaskList.Clear();
                }
            }
        }        

        /// <summary>
        /// Looks up the URL bound for the packet type by its StaticType hash. Throws
        /// InvalidOperationException naming the type when Bind was never called for it.
        /// </summary>
        private string GetUrlFromRequestPacket<REQUEST_PACKET>()
        {
            var packetHashData = StaticType<REQUEST_PACKET>.ObjectDynamicHash;
            var url = string.Empty;

            if(packetToUrlTable.TryGetValue(packetHashData, out url) == false)
                throw new InvalidOperationException(string.Format("can not support packet or not bind packet : {0}", StaticType<REQUEST_PACKET>.ObjectName));

            return url;
        }

        private interface IRequestTask
        {
            bool CheckExpire(TimeSpan deltaTime, IHttpSerializer<HEADER_TYPE> httpResponseSerializer, Action<string, Exception> unhandledErrorCallback);
        }
        /// <summary>
        /// Represents one request in flight. It owns the requester handle, the try counter and the
        /// remaining wait time, plus the last state and body reported by ResponseCallback, which
        /// CheckExpire consumes on the update thread.
        /// </summary>
        private class RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> : IRequestTask
        {
            private RequestTask(string url, byte[] requestBuffer, RESPONSE_DELIVERY responseDeliveryObject, IHandler responseHandler, TimeSpan timeout, int maxTryCount)
            {
                // The body is sent with a form-urlencoded content type, though it holds the Base64
                // text from the serializer. CreateRequestTask calls Start on this handle
                // afterwards.
                requestHandle = HttpRequesterBase.RequestPost(url, "application/x-www-form-urlencoded; charset=UTF-8", requestBuffer, ResponseCallback, timeout);

                this.timeout = timeout;
                this.maxTryCount = maxTryCount;
                currentTryCount = 0;
                leftWaitTime = TimeSpan.Zero;
                this.responseDeliveryObject = responseDeliveryObject;
                this.responseHandler = responseHandler;
                responseState = null;
                responseValue = null;
            }

            /// <summary>
            /// Wraps both callbacks in WeakReferenceHandler. The rest of the setup is shared with
            /// CreateRequestTaskWithNormal through CreateRequestTask.
            /// </summary>
            internal static RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateRequestTaskWithWeakReference<REQUEST_PACKET>(string url, HEADER_TYPE header, REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, IHttpSerializer<HEADER_TYPE> httpRequesterSerializer, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int maxTryCount)
            {
                var resHandler = new WeakReferenceHandler(responseHandler, errorHandler);
                return CreateRequestTask<REQUEST_PACKET>(url, header, requestPacket, responseDeliveryObject, httpRequesterSerializer, resHandler, timeout, maxTryCount);
            }
            internal static RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateRequestTaskWithNormal<REQUEST_PACKET>(string url, HEADER_TYPE header, REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, IHttpSerializer<HEADER_TYPE> httpRequesterSerializer, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int maxTryCount)
            {
                var resHandler = new NormalHandler(responseHandler, errorHandler);
                return CreateRequestTask<REQUEST_PACKET>(url, header, requestPacket, responseDeliveryObject, httpRequesterSerializer, resHandler, timeout, maxTryCount);
            }

            /// <summary>
            /// Serializes the header and packet to text with the request serializer and encodes
            /// that text as UTF-8 bytes for the post body. It then builds the task and starts its
            /// first attempt.
            /// </summary>
            private static RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateRequestTask<REQUEST_PACKET>(string url, HEADER_TYPE header, REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, IHttpSerializer<HEADER_TYPE> httpRequesterSerializer, IHandler responseHandler, TimeSpan timeout, int maxTryCount)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    var requestString = httpRequesterSerializer.Serializer<REQUEST_PACKET>(header, requestPacket);
                    var requestBuffer = System.Text.Encoding.UTF8.GetBytes(requestString);

                    var newTask = new RequestTask<RESPONSE_PACKET, RESPONSE_DELIVERY>(url, requestBuffer, responseDeliveryObject, responseHandler, timeout, maxTryCount);
                    // Overrides the constructor's zero values: the first attempt already counts as
                    // try 1 and gets the full timeout before Start.
                    newTask.leftWaitTime = timeout;
                    newTask.currentTryCount = 1;
                    newTask.requestHandle.Start();

                    return newTask;
                }
            }

            /// <summary>
            /// Only records the outcome. The response is deserialized and handed to callbacks
            /// later, when CheckExpire sees a finished handle.
            /// </summary>
            private void ResponseCallback(HttpRequesterBase.ResponseState state, string response)
            {
                responseState = state;
                responseValue = response;
            }

            /// <summary>
            /// Returns true when the task is done and can be dropped: after a finished request is
            /// dispatched, or after the last allowed attempt fails. Otherwise it advances the
            /// timeout or starts another attempt and returns false.
            /// </summary>
            public bool CheckExpire(TimeSpan deltaTime, IHttpSerializer<HEADER_TYPE> httpResponseSerializer, Action<string, Exception> unhandledErrorCallback)
            {
                if(requestHandle.IsSuccess == true)
                {
                    // When no state has been recorded, nothing is dispatched, and the task is
                    // still dropped below.
                    if(responseState != null)
                    {
                        try
                        {
                            switch (responseState)
                            {
                                case HttpRequesterBase.ResponseState.Success:
                                    // Only a Success state is deserialized, using the response
                                    // serializer, and the header read back is not used further.
                                    // Every other state goes to the error handler with the raw
                                    // response text.
                                    var deserializedPacket = httpResponseSerializer.Deserializer<RESPONSE_PACKET>(responseValue, out HEADER_TYPE header);
                                    CallResponse(deserializedPacket, unhandledErrorCallback);
                                    break;

                                default:
                                    CallError(responseState.Value, responseValue, unhandledErrorCallback);
                                    break;
                            }
                        }
                        catch(Exception e)
                        {
                            // An exception from deserialization or a handler is logged and
                            // rethrown when no error callback exists. Otherwise it is reported,
                            // and the task still finishes.
                            if(unhandledErrorCallback == null)
                            {
                                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.CheckExpire, Exception : {0}", e.Message);
                                throw;
                            }

                            unhandledErrorCallback("CheckExpire Packet Deserialize Process, unhandled exception", e);
                        }

                        // Clears the stored result once it has been dispatched.
                        responseState = null;
                        responseValue = null;
                    }

                    return true;
                }
                else if(requestHandle.IsWaiting == true)
                {
                    // Counts down only while time remains, so after an abort the handle is not
                    // aborted again on each call. For example, a 5 second timeout with 0.1 second
                    // steps aborts on the 50th call.
                    if(TimeSpan.Zero < leftWaitTime)
                    {
                        leftWaitTime -= deltaTime;
                        if(TimeSpan.Zero >= leftWaitTime)
                        {
                            // Later calls reach the retry branch below once the handle reports
                            // neither success nor waiting.
                            requestHandle.Abort();
                        }
                    }
                }
                else
                {

                    // Tries are counted from 1, so with maxTryCount 3 the posts are tries 1, 2 and
                    // 3. When try 3 fails, the last recorded state goes to the error handler and
                    // the task ends.
                    if(maxTryCount <= currentTryCount)
                    {
                        CallError(responseState.Value, responseValue, unhandledErrorCallback);
                        return true;
                    }

                    // Each retry restarts the same handle with a fresh full timeout.
                    ++currentTryCount;
                    leftWaitTime = timeout;
                    requestHandle.Start();
                }

                return false;
            }

            private void CallResponse(RESPONSE_PACKET responsePacket, Action<string, Exception> unhandledErrorCallback)
            {
                responseHandler.CallResponse(responsePacket, responseDeliveryObject, unhandledErrorCallback);
            }
            private void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback)
            {
                responseHandler.CallError(state, message, unhandledErrorCallback);
            }

            /// <summary>
            /// Hides whether callbacks are held directly or through WeakReferenceAction, so the
            /// task dispatches the same way in both cases.
            /// </summary>
            private interface IHandler
            {
                void CallResponse(RESPONSE_PACKET responsePacket, RESPONSE_DELIVERY responseDelivery, Action<string, Exception> unhandledErrorCallback);
                void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback);
            }
            private class WeakReferenceHandler : IHandler
            {
                public WeakReferenceHandler(Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler)
                {
                    this.responseHandler = new WeakReferenceAction<RESPONSE_PACKET, RESPONSE_DELIVERY>(responseHandler);
                    this.errorHandler = new WeakReferenceAction<HttpRequesterBase.ResponseState, string>(errorHandler);
                }

                public void CallResponse(RESPONSE_PACKET responsePacket, RESPONSE_DELIVERY responseDelivery, Action<string, Exception> unhandledErrorCallback)
                {
                    // When the response callback is no longer alive, it is skipped. A broken-link
                    // message with a null exception then goes to the error callback if one exists,
                    // and otherwise nothing happens.
                    if(responseHandler.IsAlive == true)
                    {
                        try
                        {
                            responseHandler.Invoke(responsePacket, responseDelivery);
                        }
                        catch(Exception e)
                        {
                            if(unhandledErrorCallback == null)
                            {
                                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.WeakReferenceHandler.CallResponse<{0}>, Exception : {1}", StaticType<RESPONSE_PACKET>.ObjectName, e.Message);
                                throw;
                            }

                            unhandledErrorCallback(string.Format("HttpRequesterForClient.RequestTask.WeakReferenceHandler.CallResponse<{0}>, unhandled exception in response handler", StaticType<RESPONSE_PACKET>.ObjectName), e);
                        }
                    }
                    else
                    {
                        if(unhandledErrorCallback != null)
                            unhandledErrorCallback(string.Format("broken link, can not found Response Handle callback object, Packet : {0}", StaticType<RESPONSE_PACKET>.ObjectName), null);
                    }
                }
                public void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback)
                {
                    if (errorHandler.IsAlive == true)
                    {
                        try
                        {
                            errorHandler.Invoke(state, message);
                        }
                        catch (Exception e)
                        {
                            if(unhandledErrorCallback == null)
                            {
                                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.WeakReferenceHandler.CallError, Exception : {0}", e.Message);
                                throw;
                            }

                            unhandledErrorCallback("CallError, unhandled exception in error handler", e);
                        }
                    }
                    else
                    {
                        if(unhandledErrorCallback != null)
                            unhandledErrorCallback(string.Format("broken link, can not found ErrorHandle callback object, Packet : {0}", StaticType<RESPONSE_PACKET>.ObjectName), null);
                    }
                }

                private readonly WeakReferenceAction<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler;
                private readonly WeakReferenceAction<HttpRequesterBase.ResponseState, string> errorHandler;
            }
            /// <summary>
            /// Holds both callbacks as ordinary delegates and invokes them without a liveness
            /// check. Exceptions they throw follow the same log-or-report rule as in
            /// WeakReferenceHandler.
            /// </summary>
            private class NormalHandler : IHandler
            {
                public NormalHandler(Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler)
                {
                    this.responseHandler = responseHandler;
                    this.errorHandler = errorHandler;
                }

                public void CallResponse(RESPONSE_PACKET responsePacket, RESPONSE_DELIVERY responseDelivery, Action<string, Exception> unhandledErrorCallback)
                {
                    try
                    {
                        responseHandler.Invoke(responsePacket, responseDelivery);
                    }
                    catch (Exception e)
                    {
                        if(unhandledErrorCallback == null)
                        {
                            Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.NormalHandler.CallResponse<{0}>, Exception : {1}", StaticType<RESPONSE_PACKET>.ObjectName, e.Message);
                            throw;
                        }

                        unhandledErrorCallback(string.Format("HttpRequesterForClient.RequestTask.NormalHandler.CallResponse<{0}>, unhandled exception in response handler", StaticType<RESPONSE_PACKET>.ObjectName), e);
                    }
                }
                public void CallError(HttpRequesterBase.ResponseState state, string message, Action<string, Exception> unhandledErrorCallback)
                {
                    try
                    {
                        errorHandler.Invoke(state, message);
                    }
                    catch (Exception e)
                    {
                        if(unhandledErrorCallback == null)
                        {
                            Logger.Instance.Write(LogTypes.EXCEPTION, 0, "HttpRequesterForClient.RequestTask.NormalHandler.CallError, Exception : {0}", e.Message);
                            throw;
                        }

                        unhandledErrorCallback("CallError, unhandled exception in error handler", e);
                    }
                }

                private readonly Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler;
                private readonly Action<HttpRequesterBase.ResponseState, string> errorHandler;
            }

            /// <summary>
            /// Created once per task and restarted for each retry.
            /// </summary>
            private readonly HttpRequesterBase.IRequesterHandle requestHandle;
            private readonly int maxTryCount;
            private readonly TimeSpan timeout;
            private readonly RESPONSE_DELIVERY responseDeliveryObject;

            private int currentTryCount;
            private TimeSpan leftWaitTime;

            /// <summary>
            /// Null until ResponseCallback records a state, and cleared again after CheckExpire
            /// dispatches it.
            /// </summary>
            private HttpRequesterBase.ResponseState? responseState;
            private string responseValue;
            private IHandler responseHandler;
        }
        
        private int logicVersion;
        private int contentsVersion;
        private byte requestEncriptType;
        private byte requestEncriptKey;
        /// <summary>
        /// May be null, in which case exceptions caught during polling or in handlers are logged
        /// and rethrown rather than reported.
        /// </summary>
        private Action<String, Exception> unhandledErrorCallback;
        private readonly string host;

        private readonly Dictionary<int, string> packetToUrlTable;
        private readonly IHttpSerializer<HEADER_TYPE> httpRequesterSerializer;
        private readonly IHttpSerializer<HEADER_TYPE> httpResponseSerializer;
        /// <summary>
        /// Touched only by Update. Tasks are polled and removed here in insertion order.
        /// </summary>
        private LinkedList<IRequestTask> updateTaskList;
        private object waitUpdateTaskLockObject;
        /// <summary>
        /// Filled by Request and drained by Update. Both the additions and the draining happen
        /// under waitUpdateTaskLockObject.
        /// </summary>
        private List<IRequestTask> waitUpdateTaskList;
    }
}
