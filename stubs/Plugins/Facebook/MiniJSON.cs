// Stand-in for the Facebook SDK's MiniJSON namespace, which the client names in a using
// directive only; it holds nothing the client calls.
namespace Facebook.Unity.MiniJSON
{
    public static class Json
    {
    }
}
