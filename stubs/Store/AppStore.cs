// Stand-in for the app store's billing service (Unity IAP in the real project), behind
// Og.Purchaser. It answers every purchase unpaid; only a test's own call may set TestAnswerPaid.
using System;

public static class AppStore
{
    internal static bool TestAnswerPaid;

    /// <summary>Asks for the product to be bought; answer gets whether it was paid.</summary>
    public static void Buy(string productId, Action<bool> answer) => answer(TestAnswerPaid);
}
