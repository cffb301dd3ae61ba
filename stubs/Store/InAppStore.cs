// Stand-in for the app store (not a store's code): no purchase can be paid here, so every purchase
// answers unpaid. Only a test's own call to AnswerPaid may make it answer paid.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace Store
{
    public static class InAppStore
    {
        private static bool paid;

        /// <summary>
        /// Asks the store to buy a product; true when it was paid.
        /// </summary>
        public static bool Purchase(string productId)
        {
            return paid;
        }

        internal static void AnswerPaid(bool value)
        {
            paid = value;
        }
    }
}
