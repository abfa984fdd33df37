/// <summary>
/// Receives a server reply; data is the decoded reply (or the raw text on error).
/// </summary>
public interface iWWWResult
{
    void OnResult(eServerAPIType apiType, eServerResult result, object data);
}
