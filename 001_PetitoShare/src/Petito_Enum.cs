/*
 * Collects the enums for items, rewards, mail, accounts, languages, shops, devices and logs as
 * nested types of one class. Every member has an explicit number, so reordering members keeps
 * their values. Editing a number changes what that number means wherever it is cast to or from an
 * integer.
 */
namespace Petito_Share {
	public class Petito_Enum {
		
		public enum ConsumableItemTypes {
			NONE = 0,
			STRAIGHT_LINE = 1,
			RANGE = 2,
			CHOICE = 3,
			ONE_BLOCK = 4,
			SHUFFLE = 5,
		}

		public enum RewardTypes {
			NONE = 0,
			ILLUST = 1,
			SD_CHARACTER = 2,
			HEART = 3,
			CASH = 4,
			CONSUMABLE_ITEM = 5,
			KEY = 6,
			SUB_CHAPTER = 7,
			MAIN_CHAPTER = 8,
			MAIN_CHARACTER = 9,
			NO_LIMIT_HEART = 10,
		}

		public enum UnityRewardTypes {
			NONE = 0,
			/// <summary>
			/// HEART is 1 here but 3 in RewardTypes, so a value cast between the two enums loses
			/// its meaning.
			/// </summary>
			HEART = 1,
			CONSUMABLE_ITEM = 2,
			LAST_BOOM = 3,
		}

		public enum PartTimeItemTypes {
			NONE = 0,
			/// <summary>
			/// This shares the number 10 with RewardTypes.NO_LIMIT_HEART.
			/// </summary>
			NO_LIMIT_HEART = 10,
		}

		public enum AchievementAccumulateTypes
		{
			NONE = 0,
			CONSUMABLE_ITEM_USE_TOTAL_CNT = 1,	// [アイテム][XX]を[YY]回使う。
			STAGE_GAME_OVER = 2,	// ステージをＧａｍｅＯｖｅｒする。
		}

		public enum StoryRewardTypes {
			NONE = 0,
			ILLUST = 1,
			SD_CHARACTER = 2,
		}

		// メールタイプ.
		public enum MailTypes {
			NONE				= 0,
			DAILY_REWARD		= 1, // ログインボーナス獲得メール
			COUPON				= 2, // helper画面に表示するメール
			PUSH				= 3, // wordmark押下時に表示するメール、ぐだぐだ時に表示するメール
			ACHIEVEMENT			= 4, // なし
			SYSTEM				= 5, // メールボックスに表示するメール
			TAPJOY_MAIL			= 6, // TapJoyの暗号化済みメール
			SHOP_STAR			= 7, // ☆ショップで購入したアイテムを届けるメール	
			SHOP_REALMONEY		= 8, // リアルマネーショップで購入したアイテムを届けるメール
			GM_TOOL				= 9, // GM ツールから配布するメール
			GM_TOOL_GROUP_MAIL	= 10,// GM ツールから配布するメール
			GM_TOOL_GROUP_RESERVE_MAIL = 11,// GM ツールから配布するメール
			/// <summary>
			/// No member has the value 12, so casting 12 to MailTypes gives an unnamed value.
			/// </summary>
			ACCOUNT_CREATE_MAIL = 13, // アカウント作成メール?
			COLLABO				= 14, // コラボとプレゼントコード での報酬で使われているらしい
			ANNOUNCEMENT_MAIL	= 15,
		}

		// リンク認証に使用できる媒体.
		public enum AcccountLinkBenderType {
			NONE             = 0,
			SYDEREX_LOGIN_TICKET = 1, // ログインチケット使ってリンク
			FACEBOOK         = 2,
			GOOGLE_PLAY      = 3,
			APPLE_GAME_CENTER= 4,
		}

		// Account kinds the client's settings screen names (compared with the stored AcccountLinkBenderType).
		public enum AccountTypes {
			/// <summary>
			/// Guest, Google and Apple take their numbers from AcccountLinkBenderType and follow
			/// any change there. Phone and Email sit past that enum's highest value, 4.
			/// </summary>
			Guest  = (int)AcccountLinkBenderType.NONE,
			Google = (int)AcccountLinkBenderType.GOOGLE_PLAY,
			Apple  = (int)AcccountLinkBenderType.APPLE_GAME_CENTER,
			Phone  = 5,
			Email  = 6,
		}

		// アプリケーションで使用する言語コード.
		public enum LanguageCodeTypes {
			DEFAULT = 0,
			KOREAN  = 1,
			ENGLISH = 2,
			JAPANESE= 3,
		}

		//商品の種類
		public enum ShopProductTypes {
			NONE = 0,
			NORMAL_PRODUCT = 1,
			RECORD_PRODUCT = 2
		}

		public enum ShopPriceTypes {
			NONE = 0,
			REAL_MONEY = 1,
			STAR = 2
		}
		// 検索モード
		public enum NickNameSearchTypes {
			/// <summary>
			/// There is no member equal to 0, so default(NickNameSearchTypes) matches no name. The
			/// same holds for MarketTypes.
			/// </summary>
			CONTAIN = 1,
			ALL = 2,
		}

		public enum InGameItemUseTypes {
			NONE = 0,
			STAR = 1,
			ITEM = 2,
		}

		public enum DeviceTypes {
			NONE = 0,
			IOS = 1,
			ANDROID = 2,
		};

		public enum MarketTypes {
			APPLE = 1,
			GOOGLE = 2,
			ONE = 3,
		};

		#region gmtool用
		public enum StoryTypes {
			NONE = 0,
			MAIN_STORY = 1,
			SUB_STORY = 2,
		}
		#endregion

		// ログ用 アイテム変更タイプ
		public enum LogChangedTypes {
			NONE = 0,
			USE = 1,
			ACQUIRE = 2,
		}
	}
}//namespace Petito_Share
