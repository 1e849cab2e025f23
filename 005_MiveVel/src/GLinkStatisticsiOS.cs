/// <summary>
/// Accepts new-user and paying-user reports and discards them; neither method sends anything.
/// </summary>
public class GLinkStatisticsiOS : IGLinkStatistics
{
    #region GLinkNaverStatistics Interface
    public void sendNewUser(string gameUserId, string market)
    {
    }

    public void sendPayUser(string gameUserId, double pay, 
                            string productCode, string currency, string market)
    {
    }
    #endregion
}
