/*
 * Sends encrypted binary packets over HTTP for the client by wrapping an inner requester. The
 * constructor builds separate request and response serializers, each with its own encrypter store
 * for its direction, and seeds a salt generator. Each Request draws a fresh salt from that
 * generator and forwards the packet with encrypt type 1. Errors the inner requester cannot route
 * come back through UnhandledErrorCallback, which logs them and then calls the user's weakly held
 * callback. Update passes elapsed time on to the inner requester.
 */
using System;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib;
using ShareLib.Log;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.Headers;
using ShareLib.TimeUtil;


namespace Petito_Share.ClientSupport
{

    public class PetitoHttpBaseRequester : IDeltaTimeUpdatable
    {
        bool _isEnableRequestLog;
        /// <summary>
        /// The callback is held weakly, so this object does not keep the callback's target alive;
        /// IsAlive is checked before each invoke.
        /// </summary>
        WeakReferenceAction<string, Exception> _unhandledErrorCallback;

        /// <summary>
        /// The constructor uses this generator for the default key, and each Request uses it for a
        /// new salt.
        /// </summary>
        readonly PetitoPacketEncripterStore.EncriptRandomKeyGenerator _saltGenerator;
        readonly HttpRequesterForClient<FixedSizeHttpBinaryHeader> _requester;

        internal PetitoHttpBaseRequester(string host, Action<string, Exception> unhandledErrorCallback, IDataSerializer requestDataSerializer, IDataSerializer responseDataSerializer, int contentVersion)
        {
            _isEnableRequestLog = false;

            _unhandledErrorCallback = new WeakReferenceAction<string, Exception>(unhandledErrorCallback);

            // request를 위한 시리얼라이져
            PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> requestSerializer = new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
                new FixedSizeHttpBinaryHeaderSerializer(), requestDataSerializer, PetitoPacketEncripterStore.CreateToServerEncripterStore());

            // response을 위한 시리얼라이져
            PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader> responseSerializer = new PakcetSerializerWithNoPacketSize<FixedSizeHttpBinaryHeader>(
                new FixedSizeHttpBinaryHeaderSerializer(), responseDataSerializer, PetitoPacketEncripterStore.CreateToClientEncripterStore());

            // http용 시리얼라이져
            HttpBasicSerializer requestHttpSerializer = new HttpBasicSerializer(requestSerializer);
            // Both HTTP serializers share the same header format but differ in encrypter store:
            // the request side encrypts toward the server, and the response side decodes data
            // meant for the client.
            HttpBasicSerializer responseHttpSerializer = new HttpBasicSerializer(responseSerializer);

            // salt 키 생성기
            _saltGenerator = new PetitoPacketEncripterStore.EncriptRandomKeyGenerator(new Random((int)DateTime.Now.Ticks & 0x0000ffff));

            // This passes the private UnhandledErrorCallback method instead of the caller's
            // delegate, so every unhandled error is logged before it reaches the weak user
            // callback.
            _requester = new HttpRequesterForClient<FixedSizeHttpBinaryHeader>(host, UnhandledErrorCallback,
                requestHttpSerializer, responseHttpSerializer, 1);
            _requester.ContentsVersion = contentVersion;

            // request에서 사용할 암호화 정보 변경
            _requester.RequestEncriptType = 1;
            // The generator is seeded with only the low 16 bits of the clock ticks, so there are
            // at most 65536 distinct seeds; for example, ticks ending in 0x12345678 give the seed
            // 0x5678 (22136).
            _requester.RequestEncriptKey = _saltGenerator.Next();
        }

        /// <summary>
        /// Binding maps a request packet type to a page path; PetitoHttpGameRequesterCreator binds
        /// every packet type right after construction.
        /// </summary>
        internal void Bind<REQUEST_PACKET>(string page)
        {
            _requester.Bind<REQUEST_PACKET>(page);
        }

        /********************************************************
         * request정보 조절
         ********************************************************/
        public int ContentsVersion
        {
            get { return _requester.ContentsVersion; }
            set { _requester.ContentsVersion = value; }
        }


        /********************************************************
         * request전송
         ********************************************************/
        internal void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int retryCount, bool isWeakReferenceHandler)
        {
            if (_isEnableRequestLog)
            {
                // Only the request type's name is logged, not the packet contents.
                Logger.Instance.Write(LogTypes.INFO, 0, "HttpRequest : {0}", ShareLib.Cache.StaticType<REQUEST_PACKET>.ObjectName);
            }

            // The salt is drawn per call, so successive requests generally carry different salts,
            // and each call advances the shared generator.
            byte salt = _saltGenerator.Next();
            _requester.Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(1, salt, requestPacket, responseDeliveryObject, responseHandler, errorHandler, timeout, retryCount, isWeakReferenceHandler);
        }

        /// <summary>기본 시간으로 http request를 수행(기본 타임아웃 및 재시도 횟수[2회] 지정하여 request를 수행), 콜백 메모리 정리 문제 때문에 리퀘스트에 설정된 시간이 지나도 끝나지 않은 requeset라면 에러 콜백이 호출됨</summary>
        internal void Request<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler,
            bool isWeakReferenceHandler = true) 
        {
            // Two retries and the shared client default timeout are applied here.
            Request(requestPacket, responseDeliveryObject, responseHandler, errorHandler, GlobalConsts.DEFAULT_HTTP_REQUEST_TIMEOUT_WITH_CLINET, 2, isWeakReferenceHandler);
        }


        /********************************************************
         * 델타타임 업데이트 영역
         ********************************************************/
        public void Update(TimeSpan deltaTime)
        {
            _requester.Update(deltaTime);
        }


        /********************************************************
         * 에러처리 관련 코드
         ********************************************************/
        void UnhandledErrorCallback(string message, Exception exception)
        {
            // A null exception is logged at ERROR level, and a non-null one at EXCEPTION level;
            // only the message text is written, not the exception itself.
            if(exception == null)
            {
                Logger.Instance.Write(LogTypes.ERROR, 0, "SMHttpGameRequester.UnhandledErrorCallback : message : {0}", message);
            }
            else
            {
                Logger.Instance.Write(LogTypes.EXCEPTION, 0, "SMHttpGameRequester.UnhandledErrorCallback : message : {0}", message);                
            }
            
            // If the callback's target has been collected or was never set, the error is logged
            // instead and is otherwise dropped.
            if (_unhandledErrorCallback.IsAlive)
            {
                _unhandledErrorCallback.Invoke(message, exception);
            }
            else
            {
                Logger.Instance.Write(LogTypes.ERROR, 0, "SMHttpGameRequester.UnhandledErrorCallback : broken callback or not bind(already free callback object)");
            }
        }

        /// <summary>처리되지 않은 에러 대신 처리할 핸들러 변경</summary>
        public void ChangeUnhandledErrorCallback(Action<string, Exception> unhandledErrorCallback)
        {
            // This replaces the previous weak wrapper entirely, so the old callback is no longer
            // reached.
            _unhandledErrorCallback = new WeakReferenceAction<string, Exception>(unhandledErrorCallback);
        }


        /********************************************************
         * 기타
         ********************************************************/
        /// <summary>request에 대한 로그 출력 활성화</summary>
        public bool EnableRequestLog
        {
            get { return _isEnableRequestLog; }
            set { _isEnableRequestLog = value; }
        }

    }
}
