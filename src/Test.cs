/*
 * Records each left click as a world point and draws every point as a gizmo sphere. From the
 * second click on, it moves this object to the midpoint of the last two points and turns it toward
 * the newest point.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
    private List<Vector2> posList = new List<Vector2>();

    void Update()
    {
        if (Input.GetMouseButtonDown(0) == true)
        {
            AddPos(Input.mousePosition);
        }
    }

    private void AddPos(Vector3 mPos)
    {
        Vector2 newPos = Camera.main.ScreenToWorldPoint(mPos);

        posList.Add(newPos);

        if (posList.Count > 1)
        {
            Vector2 beforePos = posList[posList.Count - 2];
            Vector2 afterPos = newPos;

            Vector2 f = beforePos + (newPos - beforePos) * 0.5f;

            gameObject.transform.position = f;
            transform.localRotation = Quaternion.identity;

            Vector3 relativePoint = transform.InverseTransformPoint(afterPos);

            // With the rotation reset, turning by atan2 minus 90 degrees aims local up at the
            // newest point; a point straight above gives 90 - 90 = 0.
            float angle2 = Mathf.Atan2(relativePoint.y, relativePoint.x) * Mathf.Rad2Deg - 90;
            Debug.Log("angle2:" + angle2);

            transform.Rotate(0, 0, angle2);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        for (int i = 0; i < posList.Count; i++)
        {
            Gizmos.DrawSphere(posList[i], 0.1f);
        }
    }
}
