/*
 * Plays a burst of asset icons that spread out and fly to the matching counter in AssetUI, then
 * adds the amount to the user's data and returns itself to the pool. StartAni prepares the child
 * sprites and starts coDoAni, which sequences the tweens with timed waits. The children's
 * first-seen positions are kept across pooled uses, so each run starts from the same layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Server1;

public class GettingAssetEffect : MonoBehaviour
{
    public AnimationCurve[] animationCurve;

    public eAssetType assetType;
    private PoolingObjectInfo poi;
    private bool inited = false;

    private List<Vector3> initPos = new List<Vector3>();
    List<GameObject> goldList = new List<GameObject>();
    List<Vector3> goldStartPos = new List<Vector3>();

    public void StartAni( PoolingObjectInfo poi,  eAssetType assetType, long amount)
    {
        this.poi = poi;

        goldList.Clear();
        goldStartPos.Clear();

        this.assetType = assetType;

        int cnt = 0;
        
        Vector3 temp = Vector3.zero;
        foreach (Transform child in transform)
        {
            // The first run records each child's layout position, and later runs restore it by
            // child order because each run leaves the children at the counter. The child count
            // must therefore stay the same between uses.
            if (!inited)
            {
                initPos.Add(child.gameObject.transform.localPosition);
            }
            else 
            {
                child.gameObject.transform.localPosition = initPos[cnt];
            }

            child.GetComponent<UISprite>().atlas = Util.GetAssetAtlas(assetType);
            child.GetComponent<UISprite>().spriteName = Util.GetAssetSprite(assetType);

            goldList.Add(child.gameObject);

            temp = child.gameObject.transform.localPosition;
            temp.z = 0.0f;
            goldStartPos.Add(temp);

            // Each piece starts hidden at the centre and later tweens out to its recorded
            // position.
            child.gameObject.transform.localPosition = Vector3.zero;
            child.gameObject.SetActive(false);
            cnt++;
        }

        inited = true;

        StartCoroutine(coDoAni(assetType, amount));
    }

    void PlaySound(string sound)
    {
        // Only silver plays the sound.
        if (assetType != eAssetType.Silver)
        {
            return;
        }

        SoundManager.Instance.PlaySound(sound);
    }

    IEnumerator coDoAni(eAssetType assetType, long amount)
    {
        yield return null;

        string sound = "gold2";
        PlaySound(sound);

        yield return new WaitForSeconds(0.1f);

        PlaySound(sound);

		int objectCount = goldList.Count;

		// Other asset types use just the first three pieces, so at least three children are
		// needed.
		if( assetType != eAssetType.Silver )
		{
			objectCount = 3;
		}

        for (int i = 0; i < objectCount; ++i)
        {
            goldList[i].SetActive(true);
            TweenPosition position = TweenPosition.Begin(goldList[i], 0.2f, goldStartPos[i]);
            position.animationCurve = animationCurve[UnityEngine.Random.Range(0, animationCurve.Length)];
        }

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < objectCount; ++i)
        {
            Vector3 localPos = goldList[i].transform.localPosition;
            localPos.z = 0;
            goldList[i].transform.localPosition = localPos;
        }

        Vector3 destPos = Vector3.zero;
        AssetItem assetItem = AssetUI.Instance.GetAssetItem(assetType);
        // With no counter for this type, nothing flies; the amount is still added.
        if (assetItem != null)
        {
            destPos = transform.InverseTransformPoint(assetItem.GetIconPos());
            for (int i = 0; i < objectCount; ++i)
            {
                TweenPosition position = TweenPosition.Begin(goldList[i], 0.7f, destPos);
                position.animationCurve = animationCurve[UnityEngine.Random.Range(0, animationCurve.Length)];
            }

            for (int i = 0; i < 2; ++i)
            {
                // The two sounds take 0.16 s, plus the 0.7 s wait, so pieces are hidden only after
                // the 0.7 s flight has ended.
                yield return new WaitForSeconds(0.08f);

                PlaySound(sound);
            }

            yield return new WaitForSeconds(0.7f);

            for (int i = 0; i < objectCount; ++i)
            {
                goldList[i].SetActive(false);
            }
        }
        // The amount is added only after the flight, so the counter changes as the pieces arrive.
        Singleton<DataManager>.Instance.UpdateAsset(assetType, amount);

        PoolingManager.Instance.ReturnInPooling(poi);        
    }
}
