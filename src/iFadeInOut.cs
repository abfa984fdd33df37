/// <summary>
/// Told by FadeInOut when a fade has finished.
/// </summary>
public interface iFadeInOut
{
    void OnComplete(eFadeType fadeType, eFadeEffectType fadeEffectType);
}
