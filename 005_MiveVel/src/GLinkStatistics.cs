/*
 * Provides the currency and market strings that statistics reports take, and creates one Android
 * reporter on first request. NONE is a valid value in both sets.
 */
using UnityEngine;

public class GLinkStatistics
{
	// 통화의 단위
	public const string kCurrencyNone   = "NONE";
	public const string kCurrencyWon    = "WON";
	public const string kCurrencyDollar = "DOLLAR";

	// 모바일 마켓
	public const string kMarketNone   = "NONE";
	public const string kMarketOne    = "ONE";
	public const string kMarketGoogle = "GOOGLE";
	public const string kMarketApple  = "APPLE";

	/// <summary>
	/// Stays null until sharedInstance first runs, then holds the Android reporter.
	/// </summary>
	private static IGLinkStatistics glinkStatistics = null;

	public static IGLinkStatistics sharedInstance()
	{
		if (glinkStatistics == null)
		{
			glinkStatistics = new GLinkStatisticsAndroid();
		}
		return glinkStatistics;
	}
}
