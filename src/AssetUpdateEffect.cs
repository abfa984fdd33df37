/*
 * Plays a pooled floating amount label over an asset bar entry. After an optional delay it shows
 * the icon and a signed amount, rises and fades for one second, then tells
 * AssetUpdateEffectManager to drop it and hands its PoolingObjectInfo back to PoolingManager. The
 * two Show overloads differ only in where the icon comes from and in panel depth. Show must be
 * given the pooling info, since the coroutine returns it to the pool at the end.
 */
using UnityEngine;
using System.Collections;
using Server1;

public class AssetUpdateEffect : MonoBehaviour
{
    public AnimationCurve posCurve;
    public AnimationCurve colorCurve;
    public UISprite icon;
    public UILabel amount;
    public UIPanel panel;
    
    PoolingObjectInfo poi;

    public void Show(PoolingObjectInfo poi, Vector3 pivotPos, eAssetType assetType, long amount, float delayToShow)
    {
        this.poi = poi;
        this.gameObject.SetActive(true);
        // Icon and label stay hidden during the delay, so nothing shows at a stale position before
        // coShow places the effect.
        this.icon.gameObject.SetActive(false);
        this.amount.gameObject.SetActive(false);
        base.StartCoroutine(coShow(pivotPos, assetType, amount, delayToShow));
    }

    public void Show(PoolingObjectInfo poi, Vector3 pivotPos, ItemInfo item, long amount, float delayToShow)
    {
        this.poi = poi;
        this.gameObject.SetActive(true);
        this.icon.gameObject.SetActive(false);
        this.amount.gameObject.SetActive(false);
        base.StartCoroutine(coShow(pivotPos, item, amount, delayToShow));
    }

    IEnumerator coShow(Vector3 pivotPos, eAssetType assetType, long amount, float delayToShow)
    {
        if (delayToShow > 0f)
        {
            yield return new WaitForSeconds(delayToShow);
        }

        this.icon.gameObject.SetActive(true);
        this.amount.gameObject.SetActive(true);
        this.transform.position = pivotPos;
        // Depth 13 by default; an asset type of Item raises it to 15.
        panel.depth = 13;

        icon.atlas = Util.GetAssetAtlas(assetType);
        this.icon.spriteName = Util.GetAssetSprite(assetType);
        if (assetType == eAssetType.Item)
        {
            panel.depth = 15;
        }

        if (amount > 0)
        {
            // A positive amount gets a plus sign; zero and negative amounts take the other branch.
            this.amount.text = string.Format("+{0}", amount.ToAbbFormat());
        }
        else
        {
            this.amount.text = string.Format("-{0}", amount.ToAbbFormat());
        }

        // The offsets are applied in local space after the world position was set from pivotPos,
        // so the label starts 17 to the left and 20 up from the pivot.
        Vector3 pos = this.transform.localPosition;
        pos.x = pos.x - 17;
        pos.y = pos.y + 20f;
        float orgYPos = pos.y;
        float plusYPos = 20f;
        float playTime = 1f;
        float sumTime = 0;
        Color color = new Color();

        while (true)
        {
            sumTime += Time.deltaTime;            
            // With playTime 1 the factor equals the elapsed seconds; at 0.5 seconds the label sits
            // 20 times posCurve(0.5) above its start.
            float factor = (float)(sumTime / playTime);

            pos.y = orgYPos + plusYPos * posCurve.Evaluate(factor);
            color = this.icon.color;
            // Alpha is 1.5 minus the color curve, so a curve value of 0.5 gives alpha 1 and a
            // value of 1 gives 0.5.
            color.a = 1.5f - colorCurve.Evaluate(factor);
            icon.color = color;
            color = this.amount.color;
            color.a = 1.5f - colorCurve.Evaluate(factor);
            this.amount.color = color;
            this.transform.localPosition = pos;

            yield return null;
            // The check comes after the yield, so the last frame drawn can have a factor slightly
            // above 1.
            if (sumTime > playTime)
            {
                break;
            }
        }
        // The manager is told before the object goes back to the pool.
        AssetUpdateEffectManager.Instance.DoDestroy(this);
        PoolingManager.Instance.ReturnInPooling(poi);
        yield return null;
    }

    IEnumerator coShow(Vector3 pivotPos, ItemInfo item,  long amount, float delayToShow)
    {
        if (delayToShow > 0f)
        {
            yield return new WaitForSeconds(delayToShow);
        }

        this.icon.gameObject.SetActive(true);
        this.amount.gameObject.SetActive(true);
        this.transform.position = pivotPos;
        // The item overload keeps depth 13.
        panel.depth = 13;

        icon.atlas = item.GetAtlas();
        this.icon.spriteName = item.GetSprite();

        if (amount > 0)
        {
            this.amount.text = string.Format("+{0}", amount.ToAbbFormat());
        }
        else
        {
            this.amount.text = string.Format("-{0}", amount.ToAbbFormat());
        }

        Vector3 pos = this.transform.localPosition;
        pos.x = pos.x - 17;
        pos.y = pos.y + 20f;
        float orgYPos = pos.y;
        float plusYPos = 20f;
        float playTime = 1f;
        float sumTime = 0;
        Color color = new Color();

        while (true)
        {
            sumTime += Time.deltaTime;
            float factor = (float)(sumTime / playTime);

            pos.y = orgYPos + plusYPos * posCurve.Evaluate(factor);
            color = this.icon.color;
            color.a = 1.5f - colorCurve.Evaluate(factor);
            icon.color = color;
            color = this.amount.color;
            color.a = 1.5f - colorCurve.Evaluate(factor);
            this.amount.color = color;
            this.transform.localPosition = pos;

            yield return null;
            if (sumTime > playTime)
            {
                break;
            }
        }
        AssetUpdateEffectManager.Instance.DoDestroy(this);
        PoolingManager.Instance.ReturnInPooling(poi);
        yield return null;
    }

    public void DoStop()
    {
        // Stopping the coroutines also skips the manager and pool calls at their end.
        StopAllCoroutines();
    }
}
