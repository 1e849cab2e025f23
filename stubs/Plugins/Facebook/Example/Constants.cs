/*
 * Stands in for the Facebook SDK's Constants as the sample menus read them: this host is no phone.
 */
namespace Facebook.Unity.Example
{
    public static class Constants
    {
        public static bool IsMobile => false;
    }
}
