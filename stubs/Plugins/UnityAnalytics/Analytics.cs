// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): nothing is sent; each
// transaction is recorded so a run or test can see it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>The transactions reported so far (recorded by the stand-in).</summary>
        public static readonly List<(string productId, decimal amount, string currency)> Transactions =
            new List<(string productId, decimal amount, string currency)>();

        public static void Transaction(string productId, decimal amount, string currency)
        {
            Transactions.Add((productId, amount, currency));
        }
    }
}
