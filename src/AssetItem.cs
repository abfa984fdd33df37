/*
 * Shows one entry of the asset bar, either a currency type or an inventory item, and animates its
 * counter when the amount changes. The Init overload used decides which source the entry reads.
 * Tickets show current over maximum; other amounts use the abbreviated format. UpdateAssetAmount
 * restarts a single counter coroutine that counts up from the previous amount along the curve,
 * then writes the live amount so the label ends on the current value.
 */
using UnityEngine;
using Server1;
using System.Collections;
using System.Collections.Generic;

public class AssetItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel amount;
    public AnimationCurve curve;

    /// <summary>
    /// The item overload sets this to eAssetType.Item; item then holds which inventory item is
    /// counted.
    /// </summary>
    Server1.eAssetType asset;
    ItemInfo item;

    public void Init(Server1.eAssetType asset)
    {
        this.asset = asset;
        this.icon.atlas = Util.GetAssetAtlas(asset);
        this.icon.spriteName = Util.GetAssetSprite(asset);        
        if (asset == Server1.eAssetType.PvPTicket || asset == Server1.eAssetType.DungeonTicket)
        {
            this.amount.text = string.Format("{0}/{1}", DataManager.Instance.GetAssetAmount(asset), DataManager.Instance.userData.userSaveData.GetMaxTicketCount(asset));
        }
        else
        {
            this.amount.text = DataManager.Instance.userData.GetAssetAmount(asset).ToAbbFormat();
        }
    }

    public void Init(ItemInfo item)
    {
        this.asset = eAssetType.Item;
        this.item = item;
        this.icon.atlas = item.GetAtlas();
        this.icon.spriteName = item.GetSprite();
        this.amount.text = InventoryManager.Instance.GetItemCount(item).ToAbbFormat();        
    }

    public eAssetType GetAssetType()
    {
        return asset;
    }

    public ItemInfo GetItem()
    {
        return item;
    }

    /// <summary>
    /// Handle of the running counter animation; at most one runs, and it is cleared when the
    /// animation ends.
    /// </summary>
    IEnumerator ieUpdateAsset = null;
    public void UpdateAssetAmount(long prevAmount)
    {
        // Stopping the previous run keeps two coroutines from writing the same label; the new run
        // starts from the caller's previous amount, not from what the label showed.
        if(ieUpdateAsset != null)
        {
            base.StopCoroutine(ieUpdateAsset);
            ieUpdateAsset = null;
        }
        ieUpdateAsset = coUpdateAsset(prevAmount);
        base.StartCoroutine(ieUpdateAsset);
    }

    IEnumerator coUpdateAsset(long prevAmount)
    {
        float sumTime = 0f;
        float playTime = 0.5f;
        // The target is read once at the start; later changes show only through the final write
        // after the animation.
        long curAmount = 0;
        if (asset == eAssetType.Item)
        {
            curAmount = InventoryManager.Instance.GetItemCount(item);
        }
        else
        {
            curAmount = DataManager.Instance.userData.GetAssetAmount(asset);
        }

        while (true)
        {
            if (sumTime < playTime)
            {
                // The curve value is capped at 1 so an overshooting curve cannot show past the
                // target; going from 100 to 200 with a curve value of 0.5, the label shows 150.
                float curveValue = curve.Evaluate(sumTime / playTime);
                if(curveValue > 1f)
                {
                    curveValue = 1f;
                }
                if (asset == eAssetType.PvPTicket || asset == eAssetType.DungeonTicket)
                {
                    this.amount.text = string.Format("{0}/{1}", (prevAmount + Util.ToLong((curAmount - prevAmount) * curveValue)).ToAbbFormat(), DataManager.Instance.userData.userSaveData.GetMaxTicketCount(asset));
                }
                else
                {
                    this.amount.text = (prevAmount + Util.ToLong((curAmount - prevAmount) * curveValue)).ToAbbFormat();
                }                
                sumTime += Time.deltaTime;
            }
            else
            {
                // Once 0.5 seconds have passed, the label is rebuilt from the live amount instead
                // of the interpolated one.
                if (asset == eAssetType.Item)
                {
                    this.amount.text = InventoryManager.Instance.GetItemCount(item).ToAbbFormat();
                }
                else if (asset == eAssetType.PvPTicket || asset == eAssetType.DungeonTicket)
                {
                    this.amount.text = string.Format("{0}/{1}", DataManager.Instance.GetAssetAmount(asset), DataManager.Instance.userData.userSaveData.GetMaxTicketCount(asset));
                }
                else
                {
                    this.amount.text = DataManager.Instance.userData.GetAssetAmount(asset).ToAbbFormat();
                }
                
                break;
            }
            yield return null;
        }
        ieUpdateAsset = null;
    }

    public Vector2 GetIconPos()
    {
        return icon.transform.position;
    }

    public void OnClick_Info()
    {
        SoundManager.PlayButtonClick();
        if (asset == eAssetType.Item)
        {
            ToolTip.Instance.Show(this.icon.gameObject, item.GetItemShortTooltip());
        }
        else if (asset == eAssetType.PvPTicket || asset == eAssetType.DungeonTicket)
        {
            // Ticket tooltips reuse the label text, so they show the current-over-maximum string
            // as displayed.
            ToolTip.Instance.Show(this.icon.gameObject, string.Format("[FFEBABFF]{0}[-]\r\n[sub]{1}[/sub]",  Util.GetAssetString(asset), this.amount.text));
        }
        else
        {
            // Plain currency tooltips are skipped while the character inventory is open.
            if (CharacterInventoryUI.Instance.IsShow())
                return;

            ToolTip.Instance.Show(this.icon.gameObject, string.Format("[FFEBABFF]{0}[-]\r\n[sub]{1}[/sub]", Util.GetAssetString(asset), DataManager.Instance.GetAssetAmount(asset).ToNumberFormat()));
        }
    }
}
