using UnityEngine;

/// <summary>
/// Manager that belongs to one scene and goes with it. Instance is the scene's object (or a new one
/// if the scene has none); once that is destroyed, the next use looks it up again.
/// </summary>
public class SingletonMono_Destroyable<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = SingletonMono<T>.FindOrMake(false);
            }
            return instance;
        }
    }
}
