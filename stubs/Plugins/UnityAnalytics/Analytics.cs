// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): nothing is sent.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void Transaction(string productId, decimal amount, string currency)
        {
        }
    }
}
