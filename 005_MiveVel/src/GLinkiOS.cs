/*
 * Implements the community service calls with empty bodies, so pages, posting, widget, recording
 * and channel settings all do nothing here. The channel code getter always returns null. The
 * theme, widget position and screenshot setters after the region also ignore their arguments.
 */
using UnityEngine;

public class GLinkiOS : MonoBehaviour, IGLink
{
    #region IGlinkSDK Interface

    public void executeHome()
    {
    }

    public void executeArticle(int articleId)
    {
    }

    public void executeMenu(int menuId)
    {
    }

    public void executeArticlePost()
    {
    }

    public void executeArticlePostWithImage(string filePath)
    {
    }

    public void executeArticlePostWithVideo(string filePath)
    {
    }

    public void syncGameUserId(string gameUserId)
    {
    }

    public void executeMore()
    {
    }

    public void startWidget()
    {
    }

    public void stopWidget()
    {
    }

    public void setUseWidgetVideoRecord(bool useVideoRecord)
    {
    }

    public void setShowWidgetWhenUnloadSDK(bool useWidget)
    {
    }


    /// <summary>
    /// Always null, so shared calling code must accept a missing channel code.
    /// </summary>
    public string getCurrentChannelCode()
    {
        string channelCode = null;
        return channelCode;
    }

    public void setChannelCode(string channelCode)
    {
    }
    #endregion

    public void setThemeColor(string themeColorCSSString)
    {
        // 아직 지원 하지 않는다.
    }

    /// <summary>
    /// Like the one-argument overload, this ignores both the theme colour and the background CSS
    /// string.
    /// </summary>
    public void setThemeColor(string themeColorCSSString, string backgroundCSSString)
    {
        // 아직 지원 하지 않는다.
    }

    public void setWidgetStartPosition(bool isLeft, int heightPercentage)
    {
        // 아직 지원 하지 않는다.
    }

    public void setUseWidgetScreenShot(bool useScreenShot)
    {
        // 아직 지원 하지 않는다.
    }

}
