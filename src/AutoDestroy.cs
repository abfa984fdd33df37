/*
 * Counts frame time until autoDestroyTime is reached. Then it returns the object to PoolingManager
 * if the object has a PoolingObject, and destroys it otherwise. DoReset restarts the count so a
 * pooled object can be reused.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	float sumTime = 0.0f;
	public float autoDestroyTime = 3.0f;

	public void DoReset()
	{
		sumTime = 0.0f;
	}
		
	void Update()
	{
		if (sumTime < autoDestroyTime) {
			sumTime += Time.deltaTime;
		} else {
            PoolingObject poi = gameObject.GetComponent<PoolingObject>();
            if (poi != null)
                SingletonMono<PoolingManager>.Instance.ReturnInPooling(poi.poi); 
            else
                Destroy(gameObject);
        }
	}
}
