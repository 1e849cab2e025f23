/*
 * Builds two serialization registries and compiles each under a caller-chosen class name and DLL
 * file name. One registry holds every server-to-client response type and the other every
 * client-to-server request type. Each public export method starts a fresh ProtoBufRegister, fills
 * it by calling the "Normal" helper for its direction and then the "User" helper, and calls
 * Compile last. Nothing is kept between calls, so every export begins from an empty register. The
 * two directions are compiled separately and never mixed.
 */
using ShareLib.Network.Packet;
using ShareLib.Network.Packet.DataSerializer;
using Petito_Share.ClientServerPacket.ToClient;
using Petito_Share.ClientServerPacket.ToServer;

namespace Petito_Share.ClientServerPacket
{
    /// <summary>
    /// Stateless static holder. The only entry points are the two Export methods, and the four
    /// private helpers exist to fill a register passed in by them.
    /// </summary>
    public class ClientPacketCompiler
    {
        /// <summary>
        /// Produces the response-side output from the 4 types in RegistToClientWithNormal plus the
        /// 49 in RegistToClientWithUser, 53 registrations in all. A response type that is defined
        /// but not listed in either helper is not registered in this model.
        /// </summary>
        public static void ExportDLLFileResponse(string className, string dllFileName)
        {
            var model = new ProtoBufRegister();

            RegistToClientWithNormal(model);
            RegistToClientWithUser(model);

            // Compile is called only after both helpers have run, so both groups are already in
            // the model when it is compiled.
            model.Compile(className, dllFileName);
        }
        
        /// <summary>
        /// Request-side counterpart of ExportDLLFileResponse. It follows the same three steps and
        /// compiles the 4 plus 49 request types from the two RegistToServer helpers.
        /// </summary>
        public static void ExportDLLFileRequest(string className, string dllFileName)
        {
            var model = new ProtoBufRegister();

            RegistToServerWithNormal(model);
            RegistToServerWithUser(model);

            model.Compile(className, dllFileName);
        }

        /// <summary>
        /// Registers the four responses that pair with the requests in RegistToServerWithNormal.
        /// The order here matches that method one for one.
        /// </summary>
        private static void RegistToClientWithNormal(ProtoBufRegister model)
        {
            model.Regist<AccountLinkCheckResponse>();
            model.Regist<LoginAccountWithLinkBenderResponse>();
            model.Regist<AccountCreateResponse>();
            model.Regist<ServerTimeResponse>();
        }

        /// <summary>
        /// Registers 49 response types. The order is the same as the request list in
        /// RegistToServerWithUser, so each response sits at the same position as its request. When
        /// a new packet pair is added, register both sides, one here and one there, to keep the
        /// lists aligned.
        /// </summary>
        private static void RegistToClientWithUser(ProtoBufRegister model)
        {
            model.Regist<LoginResponse>();
            model.Regist<GameStartV2Response>();
            model.Regist<BeginGameStartResponse>();
            model.Regist<GameEndResponse>();
            model.Regist<StoryOpenResponse>();
            model.Regist<UserItemInventoryResponse>();
            model.Regist<UserHeartResponse>();
            model.Regist<UserStoryBookResponse>();
            model.Regist<UserStageResponse>();
            model.Regist<UserIllustResponse>();
            model.Regist<UserSDResponse>();
            model.Regist<UserCharacterResponse>();
            model.Regist<EndGameStartResponse>();
            model.Regist<UserGameStartCountResponse>();
            model.Regist<GameInItemBuyWithStarResponse>();
            model.Regist<UserMailBoxResponse>();
            model.Regist<UserMailBoxCheckResponse>();
            model.Regist<UserMailAcquireResponse>();
            model.Regist<UserDailyRewardResponse>();
            model.Regist<UserDailyRewardCheckResponse>();
            model.Regist<UserAchievementResponse>();
            model.Regist<UserAchievementGroupResponse>();
            model.Regist<UserAchievementAcquireResponse>();
            model.Regist<UserAchievementGroupAcquireResponse>();
            model.Regist<BuySubStoryResponse>();
            model.Regist<UserDeviceMiscRegeditResponse>();
            model.Regist<UserDevicePushRegeditResponse>();
            model.Regist<UserDevicePushResponse>();
            model.Regist<UserAchievementAccumulateResponse>();
            model.Regist<BuyShopStarResponse>();
            model.Regist<BuyShopRealMoneyResponse>();
            model.Regist<UserShopRecordResponse>();

            model.Regist<UserPartTimeItemResponse>();
            model.Regist<BuyCharacterResponse>();

            model.Regist<UserShopTimeLimitResponse>();

            model.Regist<UserChoiceMainCharacterUpdateResponse>();
            model.Regist<NickNameCheckResponse>();
            model.Regist<GameInItemUseItemResponse>();

            model.Regist<GameContinueResponse>();
            model.Regist<UserUnityRewardResponse>();
            model.Regist<UserUnityRewardItemUpdateResponse>();
            model.Regist<UserNickNameChangeResponse>();

            model.Regist<LinkBenderUnRegistResponse>();
            model.Regist<LinkBenderCheckResponse>();
            model.Regist<LinkBenderRegistResponse>();
            model.Regist<AccountDeleteResponse>();

            model.Regist<UseriOSReStorePurchasedReqsponse>();

            model.Regist<GameEndReGameResponse>();
            
            model.Regist<UserStageScoreResponse>();
        }

        /// <summary>
        /// Registers the four request types that, in the shown classes, implement
        /// IToServerPacketBase and carry no UserKey, UserUUID or ServerKey. These cover link check,
        /// linked login, account creation and server time.
        /// </summary>
        private static void RegistToServerWithNormal(ProtoBufRegister model)
        {
            model.Regist<AccountLinkCheckRequest>();
            model.Regist<LoginAccountWithLinkBenderRequest>();
            model.Regist<AccountCreateRequest>();
            model.Regist<ServerTimeRequest>();
        }

        /// <summary>
        /// Registers 49 request types in the same order as RegistToClientWithUser. A request added
        /// here without its response there leaves the two compiled outputs out of step.
        /// </summary>
        private static void RegistToServerWithUser(ProtoBufRegister model)
        {
            model.Regist<LoginRequest>();
            model.Regist<GameStartV2Request>();
            model.Regist<BeginGameStartRequest>();
            model.Regist<GameEndRequest>();
            model.Regist<StoryOpenRequest>();
            model.Regist<UserItemInventoryRequest>();
            model.Regist<UserHeartRequest>();
            model.Regist<UserStoryBookRequest>();
            model.Regist<UserStageRequest>();
            model.Regist<UserIllustRequest>();
            model.Regist<UserSDRequest>();
            model.Regist<UserCharacterRequest>();
            model.Regist<EndGameStartRequest>();
            model.Regist<UserGameStartCountRequest>();
            model.Regist<GameInItemBuyWithStarRequest>();
            model.Regist<UserMailBoxRequest>();
            model.Regist<UserMailBoxCheckRequest>();
            model.Regist<UserMailAcquireRequest>();
            model.Regist<UserDailyRewardRequest>();
            model.Regist<UserDailyRewardCheckRequest>();
            model.Regist<UserAchievementRequest>();
            model.Regist<UserAchievementGroupRequest>();
            model.Regist<UserAchievementAcquireRequest>();
            model.Regist<UserAchievementGroupAcquireRequest>();
            model.Regist<BuySubStoryRequest>();
            model.Regist<UserDeviceMiscRegeditRequest>();
            model.Regist<UserDevicePushRegeditRequest>();
            model.Regist<UserDevicePushRequest>();
            model.Regist<UserAchievementAccumulateRequest>();
            model.Regist<BuyShopStarRequest>();
            model.Regist<BuyShopRealMoneyRequest>();
            model.Regist<UserShopRecordRequest>();

            model.Regist<UserPartTimeItemRequest>();
            model.Regist<BuyCharacterRequest>();

            model.Regist<UserShopTimeLimitRequest>();

            model.Regist<UserChoiceMainCharacterUpdateRequest>();

            model.Regist<NickNameCheckRequest>();

            model.Regist<GameInItemUseItemRequest>();

            model.Regist<GameContinueRequest>();
            model.Regist<UserUnityRewardRequest>();
            model.Regist<UserUnityRewardItemUpdateRequest>();

            model.Regist<UserNickNameChangeRequest>();

            model.Regist<LinkBenderUnRegistRequest>();
            model.Regist<LinkBenderCheckRequest>();
            model.Regist<LinkBenderRegistRequest>();
            model.Regist<AccountDeleteRequest>();

            model.Regist<UseriOSReStorePurchasedRequest>();

            model.Regist<GameEndReGameRequest>();
            
            model.Regist<UserStageScoreRequest>();
        }
    }
}
