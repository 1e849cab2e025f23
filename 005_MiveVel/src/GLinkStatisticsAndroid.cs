/*
 * Forwards new-user and paying-user reports to the SDK's Java Statistics class through static
 * calls. Each call builds its own class handle, so no state is kept between reports.
 */
using UnityEngine;

public class GLinkStatisticsAndroid : IGLinkStatistics
{
    public GLinkStatisticsAndroid()
    {
        // do nothing
    }

    #region GLinkNaverStatistics Interface
    public void sendNewUser(string gameUserId, string market)
    {
        // market is one of [NONE, ONE, GOOGLE, APPLE]
        AndroidJavaClass classGLinkStatistics = new AndroidJavaClass("com.naver.glink.android.sdk.Statistics");
        // The argument order must match the Java method: user id first, then market.
        classGLinkStatistics.CallStatic("sendNewUser", new object[] { gameUserId, market });
    }

    public void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market)
    {
        AndroidJavaClass classGLinkStatistics = new AndroidJavaClass("com.naver.glink.android.sdk.Statistics");
        // Passed in the Java method's order: user id, amount, product code, currency, market. The
        // amount goes across as a double.
        classGLinkStatistics.CallStatic("sendPayUser", new object[] { gameUserId, pay, productCode, currency, market });
    }
    #endregion
}
