using System;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;
using ShareLib;
using ShareLib.Log;
using ShareLib.Network.Http;
using ShareLib.Network.Packet;

namespace Petito_Share.ClientSupport
{
    /// <summary>
    /// 사용자의 요청 또는 서버의 요청에 대한 응답
    /// - 사용자는 단순히 응답만 하지만, 서버의 요청시에는 반드시 값을 채워서 응답해야됨
    /// </summary>
    public partial interface IPetitoHttpGameRequester
    {
        /// <summary>현재 게임방식의 서버키 설정</summary>
        /// <param name="serverKey">현재 게임방식의 서버키</param>
        void SetServerKey(int serverKey);

        /// <summary>서버와 유저가 접속중인 상태에서는 SetUserInfo의 파라매터들은 모두 양수이상의 값입니다. 그렇지 않다면 숫자형인 국가타입과 유저키의 값은 모두 0으로 셋팅, 문자열 형태일 경우는 null로 설정됨</summary>
        /// <param name="userKey">사용자 정보 : 유저키</param>
        /// <param name="userUUID">사용자 정보 : 유저 uuid</param>
        void SetUserAccessInfo(long userKey, string userUUID);

        /// <summary>유저 접근 정보를 기본상태로 되돌림, 유저가 로그인하기 전 또는 유저가 게임에 들어가기 전에만 사용한다. 그렇지않으면 비정상 동작을 할 수 있음. 자세한게 노테이션 참고</summary>
        void ClearUserAccessInfo();
    }

    public class PetitoHttpGameRequester : PetitoHttpBaseRequester, IPetitoHttpGameRequester
    {
        int _serverKey;
        long _userKey;
        string _userUuid;
        int _conentsVersion;

        TimeSpan _defaultTimeout;
        int _defaultReTryCount;

        internal PetitoHttpGameRequester(string host, Action<string, Exception> unhandledErrorCallback, IDataSerializer requestDataSerializer, IDataSerializer responseDataSerializer, int contentVersion)
            : base(host, unhandledErrorCallback, requestDataSerializer, responseDataSerializer, contentVersion)
        {
            _serverKey = 0;
            _userKey = 0;
            _conentsVersion = contentVersion;
            _userUuid = string.Empty;

            _defaultTimeout = GlobalConsts.DEFAULT_HTTP_REQUEST_TIMEOUT_WITH_CLINET;
            _defaultReTryCount = 2;
        }
        
        /********************************************************
         * request전송 - 서버방식에 대한 처리
         ********************************************************/
        /// <summary>여러가지 시나리오가 포함된 요청사항의 경우</summary>
        /// <param name="requestPacket">요청메세지에 대한 객체</param>
        /// <param name="responseDelgate">응답받는 델리게이트</param>
        /// <param name="errorDelegate">에러가 발생할 경우 불리는 델리게이트</param>
        /// <param name="responseDelegateSender">델리게이트에 넘길 데이터</param>
        /// <param name="timeout">타임아웃 설정</param>
        /// <param name="retransmitCount">재시도 횟수</param>
        /// <param name="isWeakReferenceHandler">맞템색 리퍼런스 핸들러?</param>
        public void RequestNormal<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int retryCount, bool isWeakReferenceHandler)
        where REQUEST_PACKET : IToServerPacketBase where RESPONSE_PACKET : IToClientPacketBase
        {
            if (EnableRequestLog)
            {
                responseHandler = CreateLoggingResponseAction(responseHandler, isWeakReferenceHandler);
                isWeakReferenceHandler = false;
            }

            Request(requestPacket, responseDeliveryObject, responseHandler, errorHandler, timeout, retryCount, isWeakReferenceHandler);
        }

        /// <summary>기본 시간으로 http request를 수행(기본 타임아웃 및 재시도 횟수 지정하여 request를 수행), 콜백 메모리 정리 문제 때문에 리퀘스트에 설정된 시간이 지나도 끝나지 않은 requeset라면 에러 콜백이 호출됨</summary>
        /// <param name="requestPacket">요청메세지에 대한 객체</param>
        /// <param name="responseDelgate">응답받는 델리게이트</param>
        /// <param name="errorDelegate">에러가 발생할 경우 불리는 델리게이트</param>
        /// <param name="responseDelegateSender">델리게이트에 넘길 데이터</param>
        /// <param name="isWeakReferenceHandler">맞템색 리퍼런스 핸들러?</param>
        public void RequestNormal<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler,
            bool isWeakReferenceHandler = true) 
        where REQUEST_PACKET : IToServerPacketBase where RESPONSE_PACKET : IToClientPacketBase
        {
            if (EnableRequestLog)
            {
                responseHandler = CreateLoggingResponseAction(responseHandler, isWeakReferenceHandler);
                isWeakReferenceHandler = false;
            }

            Request(requestPacket, responseDeliveryObject, responseHandler, errorHandler, _defaultTimeout, _defaultReTryCount, isWeakReferenceHandler);
        }

        /// <summary>면접 복귀 문제때문에 delivery데이터를 별도로 넘겨주지 않았을 때 request 보낼객체 자체가 델리버리 데이터로 sender로 사용</summary>
        /// <param name="requestPacket">요청메세지에 대한 객체</param>
        /// <param name="responseDelgate">응답받는 델리게이트</param>
        /// <param name="errorDelegate">에러가 발생할 경우 불리는 델리게이트</param>
        /// <param name="isWeakReferenceHandler">맞템색 리퍼런스 핸들러?</param>
        public void RequestNormal<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET requestPacket, Action<RESPONSE_PACKET, REQUEST_PACKET> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler,
            bool isWeakReferenceHandler = true) 
        where REQUEST_PACKET : IToServerPacketBase where RESPONSE_PACKET : IToClientPacketBase
        {
            if (EnableRequestLog)
            {
                responseHandler = CreateLoggingResponseAction(responseHandler, isWeakReferenceHandler);
                isWeakReferenceHandler = false;
            }

            Request(requestPacket, requestPacket, responseHandler, errorHandler, _defaultTimeout, _defaultReTryCount, isWeakReferenceHandler);
        }


        /********************************************************
         * request전송 - 유저방식에 대한 처리
         ********************************************************/
        /// <summary>여러가지 시나리오가 포함된 요청사항의 경우</summary>
        /// <param name="requestPacket">요청메세지에 대한 객체</param>
        /// <param name="responseDelgate">응답받는 델리게이트</param>
        /// <param name="errorDelegate">에러가 발생할 경우 불리는 델리게이트</param>
        /// <param name="sender">델리게이트에 넘길 데이터</param>
        /// <param name="timeout">타임아웃 설정</param>
        /// <param name="retransmitCount">재시도 횟수</param>
        /// <param name="isWeakReferenceHandler">맞템색 리퍼런스 핸들러?</param>
        public void RequestUser<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, TimeSpan timeout, int retryCount, bool isWeakReferenceHandler)
        where REQUEST_PACKET : IToServerPacketUser where RESPONSE_PACKET : IToClientPacketBase
        {
            ValidateUserInfo();
            requestPacket.UserKey = _userKey;
            requestPacket.UserUUID = _userUuid;
            requestPacket.ServerKey = _serverKey;

            if (EnableRequestLog)
            {
                responseHandler = CreateLoggingResponseAction(responseHandler, isWeakReferenceHandler);
                isWeakReferenceHandler = false;
            }

            Request(requestPacket, responseDeliveryObject, responseHandler, errorHandler, timeout, retryCount, isWeakReferenceHandler);
        }

        /// <summary>기본 시간으로 http request를 수행(기본 타임아웃 및 재시도 횟수[2회] 지정하여 request를 수행), 콜백 메모리 정리 문제 때문에 리퀘스트에 설정된 시간이 지나도 끝나지 않은 requeset라면 에러 콜백이 호출됨</summary>
        /// <param name="requestPacket">요청메세지에 대한 객체</param>
        /// <param name="responseDelgate">응답받는 델리게이트</param>
        /// <param name="errorDelegate">에러가 발생할 경우 불리는 델리게이트</param>
        /// <param name="responseDelegateSender">델리게이트에 넘길 데이터</param>
        /// <param name="isWeakReferenceHandler">맞템색 리퍼런스 핸들러?</param>
        public void RequestUser<REQUEST_PACKET, RESPONSE_PACKET, RESPONSE_DELIVERY>(
            REQUEST_PACKET requestPacket, RESPONSE_DELIVERY responseDeliveryObject, Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler, 
            bool isWeakReferenceHandler = true) 
        where REQUEST_PACKET : IToServerPacketUser where RESPONSE_PACKET : IToClientPacketBase
        {
            ValidateUserInfo();
            requestPacket.UserKey = _userKey;
            requestPacket.UserUUID = _userUuid;
            requestPacket.ServerKey = _serverKey;

            if (EnableRequestLog)
            {
                responseHandler = CreateLoggingResponseAction(responseHandler, isWeakReferenceHandler);
                isWeakReferenceHandler = false;
            }

            Request(requestPacket, responseDeliveryObject, responseHandler, errorHandler, _defaultTimeout, _defaultReTryCount, isWeakReferenceHandler);
        }

        /// <summary>면접 복귀 문제때문에 delivery데이터를 별도로 넘겨주지 않았을 때 request 보낼객체 자체가 델리버리 데이터로 sender로 사용</summary>
        /// <param name="requestPacket">요청메세지에 대한 객체</param>
        /// <param name="responseDelgate">응답받는 델리게이트</param>
        /// <param name="errorDelegate">에러가 발생할 경우 불리는 델리게이트</param>
        /// <param name="isWeakReferenceHandler">맞템색 리퍼런스 핸들러?</param>
        public void RequestUser<REQUEST_PACKET, RESPONSE_PACKET>(REQUEST_PACKET requestPacket, Action<RESPONSE_PACKET, REQUEST_PACKET> responseHandler, Action<HttpRequesterBase.ResponseState, string> errorHandler,
            bool isWeakReferenceHandler = true) 
        where REQUEST_PACKET : IToServerPacketUser where RESPONSE_PACKET : IToClientPacketBase
        {
            ValidateUserInfo();
            requestPacket.UserKey = _userKey;
            requestPacket.UserUUID = _userUuid;
            requestPacket.ServerKey = _serverKey;

            if (EnableRequestLog)
            {
                responseHandler = CreateLoggingResponseAction(responseHandler, isWeakReferenceHandler);
                isWeakReferenceHandler = false;
            }

            Request(requestPacket, requestPacket, responseHandler, errorHandler, _defaultTimeout, _defaultReTryCount, isWeakReferenceHandler); // request의 deliveryObject로 requestPacket을 사용
        }


        /// <summary>응답 결과를 로그로 남긴 뒤 원래 핸들러를 호출하는 핸들러 생성</summary>
        static Action<RESPONSE_PACKET, RESPONSE_DELIVERY> CreateLoggingResponseAction<RESPONSE_PACKET, RESPONSE_DELIVERY>(Action<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandler, bool isWeakReferenceHandler)
            where RESPONSE_PACKET : IToClientPacketBase
        {
            if (isWeakReferenceHandler)
            {
                WeakReferenceAction<RESPONSE_PACKET, RESPONSE_DELIVERY> responseHandlerTemp = new WeakReferenceAction<RESPONSE_PACKET, RESPONSE_DELIVERY>(responseHandler);
                return delegate (RESPONSE_PACKET response, RESPONSE_DELIVERY delivery)
                {
                    if (response.ResultNumber == 0)
                    {
                        Logger.Instance.Write(LogTypes.INFO, 0, "Response<{0}>, ResultNumber : {1}", ShareLib.Cache.StaticType<RESPONSE_PACKET>.ObjectName, response.ResultNumber);
                    }
                    else
                    {
                        Logger.Instance.Write(LogTypes.WARNING, 0, "Response<{0}>, ResultNumber : {1}", ShareLib.Cache.StaticType<RESPONSE_PACKET>.ObjectName, response.ResultNumber);
                    }

                    responseHandlerTemp.Invoke(response, delivery);
                };
            }
            else
            {
                return delegate (RESPONSE_PACKET response, RESPONSE_DELIVERY delivery)
                {
                    if (response.ResultNumber == 0)
                    {
                        Logger.Instance.Write(LogTypes.INFO, 0, "Response<{0}>, ResultNumber : {1}", ShareLib.Cache.StaticType<RESPONSE_PACKET>.ObjectName, response.ResultNumber);
                    }
                    else
                    {
                        Logger.Instance.Write(LogTypes.WARNING, 0, "Response<{0}>, ResultNumber : {1}", ShareLib.Cache.StaticType<RESPONSE_PACKET>.ObjectName, response.ResultNumber);
                    }

                    responseHandler(response, delivery);
                };
            }
        }


        /********************************************************
         * 서버정보 설정 관련 메서드
         ********************************************************/
        /// <summary>현재 게임방식의 서버키 설정</summary>
        /// <param name="serverKey">현재 게임방식의 서버키</param>
        public void SetServerKey(int serverKey)
        {
            _serverKey = serverKey;
        }

        /// <summary>서버와 유저가 접속중인 상태에서는 SetUserInfo의 파라매터들은 모두 양수이상의 값입니다. 그렇지 않다면 숫자형인 국가타입과 유저키의 값은 모두 0으로 셋팅, 문자열 형태일 경우는 null로 설정됨</summary>
        /// <param name="userKey">사용자 정보 : 유저키</param>
        /// <param name="userUUID">사용자 정보 : 유저 uuid</param>
        public void SetUserAccessInfo(long userKey, string userUUID)
        {
            _userKey = userKey;
            _userUuid = userUUID;
        }

        /// <summary>유저 접근 정보를 기본상태로 되돌림, 유저가 로그인하기 전 또는 유저가 게임에 들어가기 전에만 사용한다. 그렇지않으면 비정상 동작을 할 수 있음. 자세한게 노테이션 참고</summary>
        public void ClearUserAccessInfo()
        {
            _userKey = 0L;
            _userUuid = string.Empty;
        }


        /********************************************************
         * 설정
         ********************************************************/
        public System.TimeSpan DefaultTimeout
        {
            get { return _defaultTimeout; }
            set { _defaultTimeout = value; }
        }

        public int DefaultReTryCount
        {
            get { return _defaultReTryCount; }
            set { _defaultReTryCount = value; }
        }


        /********************************************************
         * 유저 접근 정보 검증
         ********************************************************/
        void ValidateUserInfo()
        {
            if (0 >= _userKey) throw new Petito_Exception("PetitoHttpGameRequester.ValidateUserInfo, not setting user access info(user_key)", -1);
            if (string.IsNullOrEmpty(_userUuid)) throw new Petito_Exception("PetitoHttpGameRequester.ValidateUserInfo, not setting user access info(user uuid null or empty)", -1);
        }
    }



    public class PetitoHttpGameRequesterCreator // not static class for AOT, 만약 static이면 선언후 AOT compile error 발생
    {
        public static PetitoHttpGameRequester Create(string host, Action<string, Exception> unhandledErrorCallback, IDataSerializer requestDataSerializer, IDataSerializer responseDataSerializer, int contentVersion)
        {
            PetitoHttpGameRequester retVal = new PetitoHttpGameRequester(host, unhandledErrorCallback, requestDataSerializer, responseDataSerializer, contentVersion);
            Regist(retVal);
            return retVal;
        }

        public static void UsedOnlyForAOTCodeGeneration(ref PetitoHttpGameRequester requester)
        {
            UserUnityRewardRequest request = new UserUnityRewardRequest();
            UserUnityRewardResponse response = new UserUnityRewardResponse();

            requester.RequestUser<UserUnityRewardRequest, UserUnityRewardResponse>(request, Response, Error, true);
        }

        static void Response(UserUnityRewardResponse response, UserUnityRewardRequest request)
        {
            ShareLib.Log.Logger.Instance.Write(ShareLib.Log.LogTypes.INFO, 0, string.Format("result! : {0}", response.ResultNumber));
        }

        static void Error(ShareLib.Network.Http.HttpRequesterBase.ResponseState arg1, string arg2)
        {
        }


        /********************************************************
         * 모든 request와 response의 바인드
         ********************************************************/
        internal static void Regist(PetitoHttpGameRequester requester)
        {
            RegistNormalPacket(requester);
            RegistUserPacket(requester);
        }

        static void RegistNormalPacket(PetitoHttpGameRequester requester)
        {
            requester.Bind<AccountLinkCheckRequest>("AccountLinkCheck.aspx");
            requester.Bind<LoginAccountWithLinkBenderRequest>("LoginAccountWithLinkBender.aspx");
            requester.Bind<AccountCreateRequest>("AccountCreate.aspx");
            requester.Bind<ServerTimeRequest>("ServerTime.aspx");
        }

        static void RegistUserPacket(PetitoHttpGameRequester requester)
        {
            // request에 대한 page의 set
            requester.Bind<LoginRequest>("Login.aspx");
            requester.Bind<GameStartV2Request>("GameStartV2.aspx");
            requester.Bind<BeginGameStartRequest>("BeginGameStart.aspx");
            requester.Bind<GameEndRequest>("GameEnd.aspx");
            requester.Bind<StoryOpenRequest>("StoryBookOpen.aspx");
            requester.Bind<UserItemInventoryRequest>("UserItemInventory.aspx");
            requester.Bind<UserHeartRequest>("UserHeart.aspx");
            requester.Bind<UserStoryBookRequest>("UserStoryBook.aspx");
            requester.Bind<UserStageRequest>("UserStage.aspx");
            requester.Bind<UserIllustRequest>("UserIllust.aspx");
            requester.Bind<UserSDRequest>("UserSD.aspx");
            requester.Bind<UserCharacterRequest>("UserCharacter.aspx");
            requester.Bind<EndGameStartRequest>("EndGameStart.aspx");
            requester.Bind<UserGameStartCountRequest>("UserGameStartCount.aspx");
            requester.Bind<GameInItemBuyWithStarRequest>("GameInItemBuyWithStar.aspx");
            requester.Bind<UserMailAcquireRequest>("UserMailAcquire.aspx");
            requester.Bind<UserMailBoxCheckRequest>("UserMailBoxCheck.aspx");
            requester.Bind<UserMailBoxRequest>("UserMailBox.aspx");
            requester.Bind<UserDailyRewardCheckRequest>("UserDailyRewardCheck.aspx");
            requester.Bind<UserDailyRewardRequest>("UserDailyReward.aspx");
            requester.Bind<UserAchievementRequest>("UserAchievement.aspx");
            requester.Bind<UserAchievementGroupRequest>("UserAchievementGroup.aspx");
            requester.Bind<UserAchievementAcquireRequest>("UserAchievementAcquire.aspx");
            requester.Bind<UserAchievementGroupAcquireRequest>("UserAchievementGroupAcquire.aspx");
            requester.Bind<BuySubStoryRequest>("BuySubStory.aspx");
            requester.Bind<UserDeviceMiscRegeditRequest>("UserDeviceMiscRegedit.aspx");
            requester.Bind<UserDevicePushRegeditRequest>("UserDevicePushRegedit.aspx");
            requester.Bind<UserDevicePushRequest>("UserDevicePush.aspx");
            requester.Bind<UserAchievementAccumulateRequest>("UserAchievementAccumulate.aspx");
            requester.Bind<BuyShopStarRequest>("BuyShopStar.aspx");
            requester.Bind<BuyShopRealMoneyRequest>("BuyShopRealMoney.aspx");
            requester.Bind<UserShopRecordRequest>("UserShopRecord.aspx");
            requester.Bind<UserPartTimeItemRequest>("UserPartTimeItem.aspx");
            requester.Bind<BuyCharacterRequest>("BuyCharacter.aspx");
            requester.Bind<UserShopTimeLimitRequest>("UserShopTimeLimit.aspx");
            requester.Bind<UserChoiceMainCharacterUpdateRequest>("UserChoiceMainCharacter.aspx");
            requester.Bind<NickNameCheckRequest>("NickNameCheck.aspx");
            requester.Bind<GameInItemUseItemRequest>("GameInItemUseItem.aspx");
            requester.Bind<GameContinueRequest>("GameContinue.aspx");
            requester.Bind<UserUnityRewardItemUpdateRequest>("UserUnityRewardItemUpdate.aspx");
            requester.Bind<UserUnityRewardRequest>("UserUnityReward.aspx");
            requester.Bind<UserNickNameChangeRequest>("UserNickNameChange.aspx");
			requester.Bind<LinkBenderUnRegistRequest>("LinkBenderUnregist.aspx");
			requester.Bind<LinkBenderCheckRequest>("LinkBenderCheck.aspx");
			requester.Bind<LinkBenderRegistRequest>("LinkBenderRegist.aspx");
            requester.Bind<AccountDeleteRequest>("AccountDelete.aspx");
            requester.Bind<UseriOSReStorePurchasedRequest>("UseriOSReStorePurchased.aspx");
            requester.Bind<GameEndReGameRequest>("GameEndReGame.aspx");
            requester.Bind<UserStageScoreRequest>("UserStageScore.aspx");
        }
    }
}
