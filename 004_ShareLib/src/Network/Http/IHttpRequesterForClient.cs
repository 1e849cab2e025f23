/*
 * Client-side HTTP requester that binds request packet types to pages and sends typed requests
 * answered through callbacks. As an IDeltaTimeUpdatable it also receives Update calls with elapsed
 * time, and it carries a contents version, settable encript type and key, and an error callback
 * taking a string and an Exception.
 */
using System;
using ShareLib.TimeUtil;

namespace ShareLib.Network.Http
{

    public interface IHttpRequesterForClient : IDeltaTimeUpdatable
    {
        int ContentsVersion { get; set; }

        byte RequestEncriptType { get; set; }
        byte RequestEncriptKey { get; set; }

        Action<string, Exception> UnhandledErrorCallback { get; set; }

        /// <summary>
        /// Bind is keyed only by REQUEST_PACKET, linking that type to a page string.
        /// </summary>
        void Bind<REQUEST_PACKET>(string page);

        /// <summary>
        /// responseHandler receives the RESPONSE_PACKET together with responseDeliveryObject, whose
        /// type matches its second parameter; errorHandler receives a
        /// HttpRequesterBase.ResponseState and a string.
        /// </summary>
        void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            REQUEST_PACKET requestPacket,
            RESPONSE_DELIVERY responseDeliveryObject,
            Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
            Action<HttpRequesterBase.ResponseState, string> errorHandler,
            TimeSpan timeout,
            int retryCount,
            bool isWeakReferenceHandler);

        /// <summary>
        /// Same shape as the overload above, with a leading encript type and key for this call.
        /// </summary>
        void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            byte encriptType, byte encriptKey,
            REQUEST_PACKET requestPacket,
            RESPONSE_DELIVERY responseDeliveryObject,
            Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
            Action<HttpRequesterBase.ResponseState, string> errorHandler,
            TimeSpan timeout,
            int retryCount,
            bool isWeakReferenceHandler);
    }
}
