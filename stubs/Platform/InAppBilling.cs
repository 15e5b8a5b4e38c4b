// Stand-in for the store's in-app billing plugin (reached through Singleton<T>.instance). No
// first-commit caller fixes its shape; it has what BillingManager needs: a purchase request for a
// SKU and a result callback. Nobody pays here: each purchase is answered at once as not paid,
// unless a test has called PayNext for that SKU first.
using System.Collections.Generic;

/// <summary>The answer to one purchase request.</summary>
public class BillingResult
{
    public string SKU { get; }
    public bool isSuccess { get; }

    public BillingResult(string sku, bool success)
    {
        SKU = sku;
        isSuccess = success;
    }
}

public class InAppBilling : Singleton<InAppBilling>
{
    /// <summary>Stand-in only: the SKUs of the purchases asked for, in order.</summary>
    public readonly List<string> purchaseRequests = new List<string>();

    readonly HashSet<string> paying = new HashSet<string>();

    /// <summary>Opens the store's purchase window for the SKU; onResult gets the answer.</summary>
    public void purchase(string sku, System.Action<BillingResult> onResult)
    {
        purchaseRequests.Add(sku);
        onResult?.Invoke(new BillingResult(sku, paying.Remove(sku)));
    }

    /// <summary>Stand-in only: the player pays for the next purchase of this SKU.</summary>
    public void PayNext(string sku) => paying.Add(sku);
}
