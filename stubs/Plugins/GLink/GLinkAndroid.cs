// Stand-in for the Naver community SDK's (GLink) interfaces and Android implementations, which
// the vendored GLink*.cs files use. There is no community service here: every call does nothing.
public interface IGLink
{
    void executeHome();
    void executeArticle(int articleId);
    void executeMenu(int menuId);
    void executeArticlePost();
    void executeArticlePostWithImage(string filePath);
    void executeArticlePostWithVideo(string filePath);
    void syncGameUserId(string gameUserId);
    void executeMore();
    void startWidget();
    void stopWidget();
    void setUseWidgetVideoRecord(bool useVideoRecord);
    void setShowWidgetWhenUnloadSDK(bool useWidget);
    string getCurrentChannelCode();
    void setChannelCode(string channelCode);
}

public interface IGLinkNaverId
{
}

public interface IGLinkRecord
{
}

public interface IGLinkStatistics
{
    void sendNewUser(string gameUserId, string market);
    void sendPayUser(string gameUserId, double pay, string productCode, string currency, string market);
}

public class GLinkAndroid : IGLink
{
    public void executeHome() { }
    public void executeArticle(int articleId) { }
    public void executeMenu(int menuId) { }
    public void executeArticlePost() { }
    public void executeArticlePostWithImage(string filePath) { }
    public void executeArticlePostWithVideo(string filePath) { }
    public void syncGameUserId(string gameUserId) { }
    public void executeMore() { }
    public void startWidget() { }
    public void stopWidget() { }
    public void setUseWidgetVideoRecord(bool useVideoRecord) { }
    public void setShowWidgetWhenUnloadSDK(bool useWidget) { }
    /// <summary>
    /// Always null here; the GLink SDK returns the channel code in use.
    /// </summary>
    public string getCurrentChannelCode() { return null; }
    public void setChannelCode(string channelCode) { }
}

public class GLinkNaverIdAndroid : IGLinkNaverId
{
}

public class GLinkRecordAndroid : IGLinkRecord
{
}
