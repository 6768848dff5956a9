/*
 * Pairs a store product id with the callback run after its purchase completes.
 */
using System;

public class IAPRequest
{
    public readonly String productId;
    public readonly Func<int> callback;
    
    public IAPRequest(String id, Func<int> callback)
    {
        productId = id;
        this.callback = callback;
    }
}
