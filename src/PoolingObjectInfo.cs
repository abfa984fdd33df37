using UnityEngine;

/// <summary>
/// One pooled instance: the object and the prefab it was made from (its pool).
/// </summary>
public class PoolingObjectInfo
{
    public GameObject go;
    public eGamePrefabType type;
    public string name;

    public void SetParent(Transform parent)
    {
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
