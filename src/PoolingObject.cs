/*
 * A Unity component that keeps its PoolingObjectInfo record on a pooled game object.
 */
using UnityEngine;

public class PoolingObject : MonoBehaviour
{
    public PoolingObjectInfo poi;

    public PoolingObject()
    {
    }
}
