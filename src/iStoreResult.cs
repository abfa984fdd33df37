/// <summary>
/// Told by IAPManager how an in-app purchase ended.
/// </summary>
public interface iStoreResult
{
    void OnResult(Server1.eRealStoreItemID itemID, Server1.eStorePurchaseResult result);
}
