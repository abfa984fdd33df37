using UnityEngine;

/// <summary>
/// Plays an effect prefab over a UI sprite for a while.
/// </summary>
public class NGUIEffectManager : SingletonMono<NGUIEffectManager>
{
    public void ShowEffect(eEffectType effect, UISprite target, float duration)
    {
        GameObject go = Util.CreateGameObject(eGamePrefabType.Effect, effect.ToString());
        go.transform.SetParent(target.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Destroy(go, duration);
    }
}
