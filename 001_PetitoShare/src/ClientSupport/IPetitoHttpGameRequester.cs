using ShareLib.Network.Http;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using System;

namespace Petito_Share.ClientSupport
{
    //기본 서버 통신
    public partial interface IPetitoHttpGameRequester
    {
        /// <summary>
        /// HTTP 기본 전송, 비로그인시 요청, Nomal설정 오류 대신 Request
        /// </summary>
        void RequestNormal<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket,
                                                                       RESPONSE_DELIVERY responseDeliveryObject,
                                                                       Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                                                                       Action<HttpRequesterBase.ResponseState, string> errorHandler,
                                                                       TimeSpan timeout,
                                                                       int retryCount,
                                                                       bool isWeakReferenceHandler)
            where REQUEST_PACKET : IToServerPacketBase
            where RESPONSE_PACKET : IToClientPacketBase;

        /// <summary>
        /// HTTP 기본 전송, 비로그인시 요청, Nomal설정 오류 대신 Request
        /// </summary>
        void RequestNormal<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket,
                                                                       RESPONSE_DELIVERY responseDeliveryObject,
                                                                       Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                                                                       Action<HttpRequesterBase.ResponseState, string> errorHandler,
                                                                       bool isWeakReferenceHandler = true)

            where REQUEST_PACKET : IToServerPacketBase
            where RESPONSE_PACKET : IToClientPacketBase;

        /// <summary>
        /// HTTP 기본 전송, 로그인시 요청, User설정 오류 대신 Request
        /// </summary>
        void RequestUser<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket,
                                                                     RESPONSE_DELIVERY responseDeliveryObject,
                                                                     Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                                                                     Action<HttpRequesterBase.ResponseState, string> errorHandler,
                                                                     TimeSpan timeout,
                                                                     int retryCount,
                                                                     bool isWeakReferenceHandler)
            where REQUEST_PACKET : IToServerPacketUser
            where RESPONSE_PACKET : IToClientPacketBase;

        /// <summary>
        /// HTTP 기본 전송, 로그인시 요청, Nomal설정 오류 대신 Request
        /// </summary>
        void RequestUser<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket,
                                                                     RESPONSE_DELIVERY responseDeliveryObject,
                                                                     Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler,
                                                                     Action<HttpRequesterBase.ResponseState, string> errorHandler,
                                                                     bool isWeakReferenceHandler = true)
            where REQUEST_PACKET : IToServerPacketUser
            where RESPONSE_PACKET : IToClientPacketBase;

    }
}
