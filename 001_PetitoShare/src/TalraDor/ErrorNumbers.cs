/*
 * Lists the numeric result codes the server can report: SUCCESS at 0, two negative exception
 * codes, and positive failures grouped by area in blocks that mostly step by 50 or 100. Four
 * values are repeated in UserStageScoreResponse.Results, so those must change in both places
 * together. The UnionCode labels in the block comments do not follow from the values past 5
 * (UnionCode 6 is 550, UnionCode 13 is 800), so derive nothing from them.
 */
namespace TalraDor
{
    /// <summary>
    /// Declaration order is not numeric order and the values are sparse, so nothing can treat the
    /// enum as a contiguous range or index by it.
    /// </summary>
    public enum ErrorNumbers
    {
		// General
		UNKOWN_EXCEPTION						= 30000, 	//알수없는 서버처리 이슈

		/// <summary>
		/// Only these two values are negative, so a sign test alone separates exception results
		/// from every other code.
		/// </summary>
		SQL_EXCEPTION							= -2,		//Sql exeption
		ASP_EXCEPTION							= -3,		//스트럭처처리(내부변수 정리) exeption
		
		SUCCESS 								= 0, 		//성공
		SQL_UNKNOWN_FAILED 						= 1,		//SQL 결과작업 에러
		UNKOWN_FAILED 							= 50,		//실패 알수 없음

		REQUEST_WRONG							= 10000,	// 가장 기본적인 잘못된 요청(GS아님, 바른 Scheme 혹은 URI형태가 아님, 서버에서 필수로 요구하는 값 누락 등)
		REQUEST_WRONG_BROWSER					= 10001,	// 범용 브라우저로 접근

		LOG_INFO_NOT_USER_KEY 					= 51,	//패킷정보에 유저키가 없음

		//Packet 처리로직
		NOT_SUPPORT_SHARE_LOGIC_VERSION			= 100,	//프로토콜 버전 불일치			

		//User Account정보 관련
		NOT_EXIST_ACCOUNT_FROM_UUID 			= 101,	//UUID에 해당하는 User Account가 없음
		
		//Google Sheet 정보 관련
		NOT_SUPPORT_CONTENT_VERSION				= 102,	//컨텐츠 버전 불일치 - 컨텐츠 데이터 불일치 가능성 있음			
		INVALID_GOOGLE_SHEET_DATA				= 103,	//구글 시트 데이터가 유효하지 않음				
		GOOGLE_SHEET_DATA_PARSE_FAILED			= 104,	//구글 시트 데이터 해석 못함
		GOOGLE_SHEET_DATA_CONDITION_INFO_INVALID 	= 105,		//구글 시트 데이터 연관 데이덤티파이어 잘못됨
		NOT_EXIST_ACCOUNT_FROM_USER_KEY			= 106,	//클라이언트 키에 해당하는 User Account가 없음
		NOT_EXIST_ACCOUNT_FROM_NICK_NAME		= 107,	//닉네임에 해당하는 User Account가 없음
		/// <summary>
		/// 10 and 11 fall numerically between SQL_UNKNOWN_FAILED and UNKOWN_FAILED, even though
		/// they are declared among the 10x codes.
		/// </summary>
		SQL_NOTEXIST_OWNER						= 10,	//SQL Catch Fail
		SQL_EXCUTE_FAILED						= 11,	//SQL 쿼리 오류
		/// <summary>
		/// Must stay 1000 to match UserStageScoreResponse.Results.INVALID_INPUT_PARAMMETER.
		/// </summary>
		INVALID_INPUT_PARAMMETER				= 1000,	//파라미터 이상


		// Account Link
		NOT_EXIST_ACCOUNT_LINK 					= 301,	// 찾는 해당하는 연결 정보가 없음
		/// <summary>
		/// Account link codes run 301 to 309, but DUPLICATED_ACCOUNT_LINK and FAILED_DELETE_ACCOUNT
		/// sit at 512 and 513, so a 3xx range test misses them.
		/// </summary>
		ALREADY_EXIST_ACCOUNT_LINK				= 302,  // 이미 존재하는 연결 정보 
		NOT_REGISTED_ACCOUNT_LINK				= 303,	// 가입된 계정이 아님
		ALREADY_REGISTED_ACCOUNT_LINK_BENDER_TYPE 		= 304,	// 이미 동일 플랫폼에 연결된 계정을 보유한 사용자 입니다.
		ACCOUNT_STATE_BLOCK						= 305,	// 블럭된 유저 계정
		ACCOUNT_STATE_DELETE					= 306,	// 삭제된 유저 계정
		OTHER_DEVICE_LOGGED_IN					= 307,	// 다른 기기 로그인에 의해서 차단된 접속
		
		ACCOUNT_CERTIFY_FAILED					= 308,	// 계정 인증 실패(오픈식별계정 + 비밀번호 사용시)
		DUPLICATED_SERVICE_SERIAL				= 309,	// 시리얼 번호 중복

		//UnionCode : 4 (Game)
		GAME_START_HEART_LACK					= 400,	// 하트 게임 시작을 요청할 만큼 충분하지 않음
		/// <summary>
		/// Game codes run 400 to 413, and 407, 409 and 413 report failed server updates rather than
		/// bad requests.
		/// </summary>
		GAME_START_ITEM_LACK					= 401,	// 아이템 게임 시작을 요청할 만큼 충분하지 않음
		GAME_START_STAGE_INVALID				= 402,	// 게임 시작을 요청한 스테이지 정보가 유효하지 않음
		GAME_START_STAGE_ALREADY_CLEAR			= 403,	// 이미 클리어 한 스테이지임
		GAME_ITEM_INVALID						= 404,	// 사용되는 아이템 타입이 유효하지 않음
		GAME_TYPE_INVALID						= 405,	// 사용되는 게임 타입이 유효하지 않음
		/// <summary>
		/// Although non-zero, this code is documented as not a failure, so testing ResultNumber
		/// against 0 alone would misreport it.
		/// </summary>
		GAME_START_MAX_STAGE					= 406,	// 서버에 저장된 클리어한 스테이지 정보가 없을 때(실패 아님)
		HEART_UPDATE_FAILED						= 407,	// 하트 갱신 실패
		HEART_LIMIT_OVER_INVALID				= 408,	// 하트 제한수 보다 많은 하트
		GAME_END_UPDATE_FAILED					= 409,	// 스테이지 종료 시 업데이트 실패
		GAME_NOT_START_INVALID					= 410,	// 게임 종료할 때 게임 시작 정보가 없음
		NOT_EXIST_END_GAME_START_INVALID		= 411,	// 게임 종료할 때 게임 시작 정보를 업데이트 하지 못함
		DAILY_REWARD_INVALID					= 412,	// 일일 보상 정보 오류
		GAME_END_BUY_LIMIT_UPDATE_FAILED		= 413,	// 스테이지 종료 시 구매제한 정보 업데이트 실패

		//UnionCode : 5 (STORY)
		STORY_OPEN_INVALID						= 500,	// 스토리를 열기에는 조건이 만족하지 않음
		/// <summary>
		/// Story codes run 500 to 511, just before the account codes at 512 and 513.
		/// </summary>
		SUB_STORY_OPEN_DELAY_TIME_INVALID		= 501,	// 서브 스토리를 열기에는 조건이 만족하지 않음
		SUB_STORY_NOT_EXIST						= 502,	// 열려진 스토리가 아님
		STORY_OPEN_REAWRD_EXIST					= 503,	// 받을수있는 보상이없음
		STORY_NOT_NOT_EXIST						= 504,	// 스토리 정보가 없음
		STORY_OPEN_KEY_INVALID					= 505,	// 스토리 열기 키가 부족
		STORY_OPEN_CAHPTER_INVALID				= 506,	// 스토리 오픈 챕터가 다름
		SUB_STORY_BUY_NOT_EXIST					= 507,	// 서브 스토리가 없음
		SUB_STORY_BUY_INVALID					= 508,	// 서브 스토리 구매할수없음
		SUB_STORY_BUY_STAR_INVALID				= 509,	// 서브 스토리 구매할 스타 개수가 다름
		SUB_STORY_BUY_EXIST						= 510,	// 이미 해금한 서브스토리
		SUB_STORY_BUY_CHARACTER_INVALID			= 511,	// 캐릭터 정보 오류
		DUPLICATED_ACCOUNT_LINK					= 512,	// 이미 연동된 계정
		FAILED_DELETE_ACCOUNT					= 513,	// 계정 삭제 실패

		//UnionCode : 6 (User 정보)
		EXIST_ILLUST							= 550,	// 이미 해금된 일러스트
		/// <summary>
		/// 550 to 555 all report something already unlocked or achieved, so a range test can catch
		/// the whole group.
		/// </summary>
		EXIST_VOICE								= 551,	// 이미 해금됨
		EXIST_SD								= 552,	// 이미 해금됨
		EXIST_CHARACTER							= 553,	// 이미 해금됨
		EXIST_ACHIEVEMENT						= 554,	// 이미 업적을 달성함
		EXIST_ACHIEVEMENT_GROUP					= 555,	// 이미 업적그룹 모두 달성함


		// UnionCode : 8 (우편함)
		MAIL_NOT_EXIST							= 600,	// 우편함의 우편이 없음
		/// <summary>
		/// Mail codes take 600 to 603.
		/// </summary>
		MAIL_ACQUIRE_INVALID					= 601,	// 우편함을 비우기에 조건이 만족하지 않음
		MAIL_REWARD_TYPE_INVALID				= 602,	// 우편함을 타입이 유효하지 않음
		MAIL_MAIN_CHARACTER_ACQUIRE_INVALID		= 603,	// 우편함을 캐릭터가 획득실패 하여 보상 지급

		//UnionCode : 9 (캐릭터)
		NOT_EXIST_CHARACTER						= 650,	// 존재하지 않는 캐릭터
		/// <summary>
		/// Character codes take 650 to 657.
		/// </summary>
		ALREADY_CHOICE_CHARACTER				= 651,	// 이미 선택된 캐릭터
		CHARACTER_BUY_CHPATER_INVALID			= 652,	// 구매할 캐릭터 챕터가 충족 되지 않음
		CHARACTER_BUY_STORY_INVALID				= 653,	// 캐릭터 스토리 구조가 크라이언트와 다름
		CHARACTER_BUY_STAR_INVALID				= 654,	// 요구하는 별과 보유 별이 다름
		CHARACTER_BUY_VOICE_UPDATE_FAILED		= 655,
		CHARACTER_BUT_SUB_STORY_INVALID			= 656,	// 해당 캐릭터 대사집 및 서브스토리가 존재 하지 않음
		CHARACTER_BUT_SUB_STORY_FAILED			= 657,	// 서브 스토리 리스트 업데이트 실패
		//UnionCode : 10 (게임 준비 중 인게임 아이템)

		GAME_IN_ITEM_BUY_NOT_ENOUGH_STAR		= 700,	// 게임 인게임 아이템 구입하려는데 스타가 충분하지 않아 실패..		
		/// <summary>
		/// In-game item codes split into purchase failures, 700 to 703, and use failures, 704 to
		/// 706.
		/// </summary>
		GAME_IN_ITEM_BUY_WITH_STAR_HAVE_ITEM	= 701,	// 게임 인게임 아이템 구입하려는데 이미 보유중
		GAME_IN_ITEM_BUY_INVALID					= 702,	// 게임에 사용하는 인게임 아이템 구매 실패(에러)
		GAME_IN_ITEM_BUY_IS_NOT_START_INVALID		= 703,	// 구매하려 했으나 게임이 시작 시작상태가 아님
		GAME_IN_ITEM_USE_INVALID					= 704,	// 게임에 사용하는 인게임 아이템을 사용하려 했으나 실패(에러)
		GAME_IN_ITEM_USE_IS_NOT_START_INVALID		= 705,	// 사용하려 했으나 게임 시작 상태가 아님
		GAME_IN_ITEM_USE_NOT_ENOUGH_ITEM			= 706,	// 사용하려 했으나 아이템 없음

		//UnionCode : 11 (업적)
		ACHIEVEMENT_ACQUIRE_INVALID				= 750,	// 업적 획득 조건을 달성하지 않은 상태
		/// <summary>
		/// Achievement codes take 750 to 756.
		/// </summary>
		ACHIEVEMENT_GROUP_ACQUIRE_INVALID		= 751,	// 업적 그룹 획득 조건을 달성하지 않은 상태
		ACHIEVEMENT_ACQUIRE_COUNT_INVALID		= 752,	// 업적 획득 카운트 업데이트 실패
		ACHIEVEMENT_ACQUIRE_ITEM_INVALID		= 753,	// 업적 획득 정보가 개별못함
		ACHIEVEMENT_GROUP_ACQUIRE_CONDITION_INVALID = 754,	// 업적 그룹 획득 오류
		ACHIEVEMENT_GROUP_ACQUIRE_ITEM_INVALID	= 755,	// 업적 그룹개별 획득 오류
		ACHIEVEMENT_NOT_OPEN					= 756,	// 업적이 열려있지 않음

		//UnionCode : 13 (상점).
		SHOP_STAR_BUY_STAR_INVALID				= 800,	// 스타샵 구매 시 스타 개수 불일치
		/// <summary>
		/// Shop codes take 800 to 807, separate from the receipt codes at 6450 and up.
		/// </summary>
		SHOP_STAR_BUY_RECORD_INVALID			= 801,	// 스타샵 구매 시 구매 조건의 레코드 갯수 불일치
		SHOP_STAR_BUY_FAILED					= 802,	// 상점 스타 구매 실패
		SHOP_STAR_BUY_REALMONEY_INVALID			= 803,	// 상점 스타 구매 실패
		SHOP_REALMONEY_BUY_STAR_INVALID			= 804,	// 상점 리얼머니 구매 실패(존재하지 않은 리얼머니)
		SHOP_ALREAY_BUY_PRODUCT					= 805,	// 제품이 사용불능으로 변경
		SHOP_NOT_ENABLE_PRODUCT					= 806,	// 제품은 사용불능으로 변경된 상태
		SHOP_TIME_LIMIT_OVER_TIME				= 807,	// 구매가능한 시간이 만료됨

		//UnionCode : 15
		EXIST_NICK_NAME							= 850,	// 이미 존재하는 닉네임
		/// <summary>
		/// Nickname codes take 850 to 853, while 854 and 855 compare paid and free star counts
		/// instead.
		/// </summary>
		FILTER_NICK_NAME						= 851,	// 사용불가능한 필터링된 닉네임
		INVALID_NICK_NAME						= 852,	// 사용불가능한 닉네임
		INVALID_ORIGIN_CHANGE_NICK_NAME			= 853,	// 기존 소유중이던 닉네임으로 변경시도
		INVALID_CHANGE_STAR						= 854,	// 유료로 가지고 있는 별 개수가 다름
		INVALID_CHANGE_USE_STAR					= 855,	// 무료로 가지고 있는 별 개수가 다름


		//UnionCode : 16
		COUPON_INVALID							= 900,	// 쿠폰이 유효하지 않음
		/// <summary>
		/// Coupon codes take 900 to 906.
		/// </summary>
		COUPON_NOTEXIST_REWARD					= 901,	// 존재하지 않는 보상 
		COUPON_USE_UPDATE_FAILED				= 902,	// 쿠폰 사용 처리 실패
		COUPON_MAIL_BOX_INSERT_FAILED			= 903,	// 우편함 삽입 실패
		COUPON_ALREADY_NUMBER					= 904,	// 사용한 유니크 쿠폰 숫자
		COUPON_ALREADY_USER_SAME_EVENT			= 905,	// 이벤트 코드가 같고 유저가 같은 쿠폰을 사용함
		COUPON_ALREADCOUPON_ALREADY_USER_SAME_EVENTY_NUMBER	= 906,	// 이벤트 코드가 같고 유저가 열거된 쿠폰 숫자를 사용함

		//UnionCode : 20 / 컨티뉴 관련
		INVALID_GAME_CONTINUE_MAX_STAR			= 950,	// 최대 컨테뉴 시 하는 게임에 이상이 있는 이유(현레 게이에서 보유 스타정보가 다름)
		/// <summary>
		/// Continue codes take 950 to 952, and 951 and 952 share one note but stay distinct values.
		/// </summary>
		INVALID_GAME_CONTINUE_STAR				= 951,	// 게임 정보의 스타 개수가 요구하는 별개수와 다름
		INVALID_GAME_CONTINUE_USE_STAR			= 952,	// 게임 정보의 스타 개수가 요구하는 별개수와 다름

		//UnionCode : 21 / 보상관련
		INVALID_AD_REWARD						= 1050,	// 갱신하려는 광고 획득회스가 최대횟수가 넘거나 또는 최소회수보다 작음
		/// <summary>
		/// Reward codes take 1050 to 1052.
		/// </summary>
		INVALID_HEART_ACUIRE_TIME				= 1051,	// 앱의 날짜가 서버 날짜보다 느림(서버를 기준으로 획득할 시간이 앱의 날짜보다 빠름)
		INVALID_AD_REWARD_ACUIRE_FAILED			= 1052,	// 광고 보상 획득 실패

		//UnionCode : 22 / 인앱상품 구매
		NOT_EXIST_SHOP_ITEM						= 1100,	// 구글 빌링 서비스에서 아이템 미리 구매 쿼리 시 서버에 해당 인앱상품이 없으면 호출됨

		// 유효하지 않음
		INVALID_HAVE_KEY						= 2000,	// 보유하고 있는 키정보가 다름
		/// <summary>
		/// 2000 to 2004 each report a held amount, count or time that differs from the server's
		/// record.
		/// </summary>
		INVALID_HAVE_HEART						= 2001,	// 보유하고 있는 하트정보가 다름
		GAME_START_COUNT_INVALID				= 2002,	// 게임 시작 획수 정보가 다름
		DAILY_REWARD_TIME_INVALID				= 2003,	// 일 보상 획득 시간이 서버와 다름
		INVALID_HAVE_STAR						= 2004,	// 보유하고 있는 별정보가 다름

		// Market 구매 보안
		RECEIPT_DUPLICATE						= 6450,	// 이전에 등록한 유효한 영수증임 
		/// <summary>
		/// Receipt codes take 6450 to 6457, and ACCESS_TOKEN_TIME_OUT asks for a token refresh
		/// rather than rejecting a receipt.
		/// </summary>
		RECEIPT_INVALID							= 6451,	// 유효하지 않은 영수증
		RECEIPT_FAILED_VALIDATE					= 6452,	// 영수증 검증 실패(성공했으나 필수 정보가 빠진 경우)
		NOT_SUPPORT_MARKET						= 6454,	// 지원하지 않는 마켓
		RECEIPT_INSERT_ERROR					= 6455,	// 영수증 등록 오류
		RECEIPT_MARKET_CHANGE_VALIDATE_STATE_FAILED = 6456,	// 다른 마켓에서 적당한 화몰품으로 구매도니 영수증
		ACCESS_TOKEN_TIME_OUT					= 6457,	// Access_Token이 주기가 지나 갱신 필요

		//Response Common - GS,GSA,GAS
		//UnionCode : 100 / 인증 실패정보
		FACEBOOK_CERTIFY_FAILED					= 10100, 	// 서버에 해당 Facebook식별계정
		/// <summary>
		/// Platform sign-in failures take 10100 to 10105, apart from the 10000 and 10001 request
		/// errors.
		/// </summary>
		APPLE_GAMECENTER_CERTIFY_FAILED			= 10101,	// 서버에 해당 Apple_GameCenter식별계정
		GOOGLE_PLAY_CERTIFY_FAILED				= 10102,	// 서버에 해당 GooglePlay식별계정
		GOOGLE_PLAY_ACCOUNT_ID_MISSMATCH		= 10103,	// 클라이언트에 전송된 구글 플레이 어카운트 아이디가 다름
		FAILED_CERTIFY_GOOGLE_PLAY_ACCOUNT		= 10104,	// 일부 조건 오류 또는 구글 플레이에서 주어지는 클라이언트의 ID토큰이 만료197
		MISSMATCH_GOOGLE_PLAY_ACCOUNT_CLIENT_ID	= 10105,	// 서버 해석기 토큰 ID와 구글 서버에 구글 플레이 계정의 클라이언트 ID가 현재 다름		
	}
}
