using UnityEngine;

/// <summary>
/// Manager that lives across scenes. Instance is looked up on first use (before any Awake runs):
/// the object already present, or else a new object named after T, kept on scene loads.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindOrMake(true);
            }
            return instance;
        }
    }

    /// <summary>
    /// The object already present, or else a new object named after T.
    /// </summary>
    public static T FindOrMake(bool keepOnLoad)
    {
        T found = FindObjectOfType<T>();
        if (found == null)
        {
            found = new GameObject(typeof(T).Name).AddComponent<T>();
            if (keepOnLoad)
            {
                DontDestroyOnLoad(found.gameObject);
            }
        }
        return found;
    }
}
