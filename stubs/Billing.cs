// Stand-in for the store's payment (in-app purchase): no store is reached. Every purchase is recorded
// and answered with Paid, which stays false (unpaid) unless a test sets it.
using System;
using System.Collections.Generic;

public static class Billing
{
    public static bool Paid = false;

    public static List<string> Purchases = new List<string>();

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Purchases.Add(productId);
        if (onResult != null) onResult(Paid);
    }
}
