using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pool of prefab instances, one pool per prefab (Prefabs/{type}/{name}). Free objects are kept
/// inactive under the manager, UI ones under the UI pooling container once the game scene has one.
/// </summary>
public class PoolingManager : SingletonMono<PoolingManager>
{
    // Skips making the objects ahead; every object is then made on first request.
    public static bool passPooling;

    public bool finishedLoading;
    public float progress;

    // The UI objects asked for during battle, made ahead so the first fights do not stall.
    static readonly string[] preloadNames = { "HPBar", "CombatText", "Balloon", "GettingAssetEffect", "AssetUpdateEffect", "HeroSkillItem", "HeroSkillReadyItem" };
    const int PRELOAD_COUNT = 5;
    const int MAKE_PER_FRAME = 5;

    Dictionary<string, List<PoolingObjectInfo>> poolDict = new Dictionary<string, List<PoolingObjectInfo>>();
    Transform uiContainer;

    /// <summary>
    /// Called in the start scene and again in the game scene; the second call only makes up for
    /// pooled objects that went with a scene.
    /// </summary>
    public void Init()
    {
        StopAllCoroutines();
        if (passPooling)
        {
            progress = 1f;
            finishedLoading = true;
            return;
        }
        StartCoroutine(coInit());
    }

    IEnumerator coInit()
    {
        finishedLoading = false;
        progress = 0f;
        int total = preloadNames.Length * PRELOAD_COUNT;
        for (int i = 0; i < total; i++)
        {
            List<PoolingObjectInfo> list = GetPool(eGamePrefabType.UI, preloadNames[i / PRELOAD_COUNT]);
            if (list.Count < i % PRELOAD_COUNT + 1)
            {
                PoolingObjectInfo poi = Make(eGamePrefabType.UI, preloadNames[i / PRELOAD_COUNT]);
                if (poi.go != null)
                {
                    poi.go.SetActive(false);
                    poi.SetParent(GetContainer(poi.type));
                    list.Add(poi);
                }
            }
            progress = (float)(i + 1) / total;
            if ((i + 1) % MAKE_PER_FRAME == 0)
            {
                yield return null;
            }
        }
        finishedLoading = true;
    }

    public float GetProgress()
    {
        return progress;
    }

    /// <summary>
    /// NGUI widgets draw only under the UI Root, so the game scene's UI pool lives in a container
    /// there; UI objects already pooled move into it. It goes with the scene, and then free UI
    /// objects are kept under the manager again.
    /// </summary>
    public void SetUIPoolingContainer()
    {
        GameObject root = GameObject.Find("UI Root");
        if (root == null)
        {
            return;
        }
        GameObject container = new GameObject("UIPoolingContainer");
        container.layer = root.layer;
        container.transform.SetParent(root.transform);
        container.transform.localPosition = Vector3.zero;
        container.transform.localScale = Vector3.one;
        uiContainer = container.transform;

        foreach (List<PoolingObjectInfo> list in poolDict.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].type == eGamePrefabType.UI && list[i].go != null)
                {
                    list[i].SetParent(uiContainer);
                }
            }
        }
    }

    /// <summary>
    /// Hands out a free instance, active and still under the pool; the caller parents it. go is
    /// null only if the prefab does not exist.
    /// </summary>
    public PoolingObjectInfo GetPoolingObject(eGamePrefabType type, string name)
    {
        List<PoolingObjectInfo> list = GetPool(type, name);
        PoolingObjectInfo poi;
        if (list.Count > 0)
        {
            poi = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        else
        {
            poi = Make(type, name);
        }
        if (poi.go != null)
        {
            poi.go.SetActive(true);
        }
        return poi;
    }

    public void ReturnInPooling(PoolingObjectInfo poi)
    {
        // An object destroyed with its scene is not kept.
        if (poi == null || poi.go == null)
        {
            return;
        }
        poi.go.SetActive(false);
        poi.SetParent(GetContainer(poi.type));
        List<PoolingObjectInfo> list = GetPool(poi.type, poi.name);
        if (!list.Contains(poi))
        {
            list.Add(poi);
        }
    }

    /// <summary>
    /// The free objects of one prefab, without those destroyed with a scene.
    /// </summary>
    List<PoolingObjectInfo> GetPool(eGamePrefabType type, string name)
    {
        string path = Util.GetPrefabPath(type, name);
        List<PoolingObjectInfo> list;
        if (!poolDict.TryGetValue(path, out list))
        {
            list = new List<PoolingObjectInfo>();
            poolDict.Add(path, list);
        }
        list.RemoveAll(poi => poi.go == null);
        return list;
    }

    Transform GetContainer(eGamePrefabType type)
    {
        if (type == eGamePrefabType.UI && uiContainer != null)
        {
            return uiContainer;
        }
        return transform;
    }

    /// <summary>
    /// Units need no component here: UnitManager.CreateUnit adds Melee, Mage or Range to the object
    /// by the unit's class, and Unit.Remove takes it off before the object comes back.
    /// </summary>
    PoolingObjectInfo Make(eGamePrefabType type, string name)
    {
        PoolingObjectInfo poi = new PoolingObjectInfo();
        poi.type = type;
        poi.name = name;

        GameObject prefab = Resources.Load(Util.GetPrefabPath(type, name)) as GameObject;
        if (prefab == null)
        {
            Debug.Log("Error PoolingManager, path:" + Util.GetPrefabPath(type, name));
            return poi;
        }
        poi.go = Instantiate(prefab) as GameObject;

        // AutoDestroy finds its pool entry through this component.
        PoolingObject po = poi.go.GetComponent<PoolingObject>();
        if (po == null)
        {
            po = poi.go.AddComponent<PoolingObject>();
        }
        po.poi = poi;
        return poi;
    }
}
