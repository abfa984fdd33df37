using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen cover faded in real time: DoFadeOut covers the screen, DoFadeIn uncovers it, and the
/// caller's OnComplete follows when the fade is done.
/// </summary>
public class FadeInOut : MonoBehaviour
{
    public UISprite cover;

    eFadeEffectType effectType;
    IEnumerator ieFade;

    /// <summary>
    /// Sets the cover to the start of the given fade: clear before a fade-out, opaque before a
    /// fade-in.
    /// </summary>
    public void InitFade(eFadeType fadeType, eFadeEffectType effectType)
    {
        this.effectType = effectType;
        SetAlpha(fadeType == eFadeType.FadeOut ? 0f : 1f);
    }

    // With instant the fade ends at once.
    public void DoFadeOut(iFadeInOut caller, bool instant, float duration)
    {
        StartFade(caller, eFadeType.FadeOut, instant ? 0f : duration);
    }

    public void DoFadeIn(iFadeInOut caller, bool instant, float duration)
    {
        StartFade(caller, eFadeType.FadeIn, instant ? 0f : duration);
    }

    /// <summary>
    /// Drops a running fade without telling its caller and clears the cover.
    /// </summary>
    public void Stop()
    {
        if (ieFade != null)
        {
            StopCoroutine(ieFade);
            ieFade = null;
        }
        SetAlpha(0f);
    }

    void StartFade(iFadeInOut caller, eFadeType fadeType, float duration)
    {
        if (ieFade != null)
        {
            StopCoroutine(ieFade);
        }
        ieFade = coFade(caller, fadeType, duration);
        StartCoroutine(ieFade);
    }

    IEnumerator coFade(iFadeInOut caller, eFadeType fadeType, float duration)
    {
        float from = cover.color.a;
        float to = fadeType == eFadeType.FadeOut ? 1f : 0f;
        float sumTime = 0f;
        while (sumTime < duration)
        {
            SetAlpha(from + (to - from) * sumTime / duration);
            yield return null;
            sumTime += Time.deltaTime;
        }
        SetAlpha(to);
        ieFade = null;
        caller.OnComplete(fadeType, effectType);
    }

    // The cover is shown only while it hides something.
    void SetAlpha(float alpha)
    {
        Color color = cover.color;
        color.a = alpha;
        cover.color = color;
        cover.gameObject.SetActive(alpha > 0f);
    }
}
