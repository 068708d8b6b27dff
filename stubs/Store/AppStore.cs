// Stand-in for the app store's in-app purchasing: nothing can be paid here. Buy answers unpaid and Restore finds
// nothing, unless a test's own call has marked the product owned.
using System.Collections.Generic;

namespace Store
{
    public static class AppStore
    {
        private static readonly HashSet<string> owned = new HashSet<string>();

        /// <summary>For tests only: the account owns (or no longer owns) the product.</summary>
        public static void SetOwned(string productId, bool isOwned)
        {
            if (isOwned)
                owned.Add(productId);
            else
                owned.Remove(productId);
        }

        /// <summary>Whether the purchase went through: only a product already owned does.</summary>
        public static bool Buy(string productId)
        {
            return owned.Contains(productId);
        }

        /// <summary>The products the account owns.</summary>
        public static List<string> Restore()
        {
            return new List<string>(owned);
        }
    }
}
