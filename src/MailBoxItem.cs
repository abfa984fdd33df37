/*
 * One mail row. Init narrows the title according to the number of rewards, shows the localized
 * title (or the raw title when localization gives an empty string) and the remaining time, and
 * fills one MailBoxAssetItem per reward. OnClick_Get claims the mail. It first works out how many
 * inventory slots the item rewards need and refuses if too few are empty. It then adds the item
 * rewards, then the currency rewards, deletes the mail, hides the row and asks the owning MailBox
 * to refresh.
 */
using UnityEngine;
using Server1;
using CodeStage.AntiCheat.ObscuredTypes;

public class MailBoxItem : MonoBehaviour
{
    public UILabel                  title;
    public UILabel                  remainTime;
    public MailBoxAssetItem[]       itemList;
    public UILabel                  button;
    
    private MailBox                 mailBoxUI;
    private MailInfo                mail;
    
    public void Init(MailBox mailBoxUI, MailInfo mail)
    {
        this.mailBoxUI = mailBoxUI;
        this.mail = mail;
        
        MailInfo m  = mail;
        
        // Each extra reward takes 72 units from the title width: none or one reward gives 365, two
        // give 293, three give 221. With more than three, the width is left as it was.
        if(mail.assetList.Count <= 1)
        {
            title.width = 365;
        }else if(mail.assetList.Count == 2)
        {
            title.width = 293;
        }else if(mail.assetList.Count == 3)
        {
            title.width = 221;
        }
        
        string convTitle = Locale.Text(mail.title);
        if(convTitle == string.Empty)
        {
            convTitle = mail.title;
        }
        
        title.text      = convTitle;
        remainTime.text = string.Format("{0}: {1}", Locale.Text("남은 시간"), m.GetRemainTime());
        button.text     = Locale.Text("받기"); 
        
        // Every slot is hidden first, then reward i fills slot i. The number of rewards must not
        // exceed itemList.Length, or the indexing throws.
        for(int i=0; i<itemList.Length; i++)
        {
            itemList[i].SetActive(false);
        }
        
        for(int i=0; i<mail.assetList.Count; i++)
        {
            AssetInfoClass asset = mail.assetList[i];
            itemList[i].SetActive(true);
            itemList[i].Init(asset);
        }
    }
    
    public void OnClick_Get()
    {
        // A null reward list returns before the click sound and leaves the mail in place.
        if(mail.assetList == null)
        {
            return;
        }
        
        SoundManager.PlayButtonClick();
        
        // 인벤토리 용량 체크
        int needSlots = 0;
        for(int i=0; i<mail.assetList.Count; i++)
        {
            AssetInfoClass asset = mail.assetList[i];
            if(asset.assetType != eAssetType.Item)
            {
                continue;
            }
            
            // A stackable item needs a new slot only when none of it is held yet.
            ItemInfo getItem = Singleton<ItemData>.Instance.GetItem(asset.itemID);
            // For a non-stackable reward, each unit takes its own slot. For example, amount 3
            // needs 3 slots.
            needSlots += getItem.canStack ? (InventoryManager.Instance.GetItemCount(getItem) > 0 ? 0 : 1) : (int)asset.amount;
        }
        
        // Mail with only currency rewards gives 0, which skips the space check.
        if(needSlots > 0 && InventoryManager.Instance.GetEmptySlotCount() < needSlots)
        {
            Toast.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
            return;
        }
        
        for(int i=0; i<mail.assetList.Count; i++)
        {
            AssetInfoClass asset = mail.assetList[i];
            if(asset.assetType != eAssetType.Item)
            {
                continue;
            }
            
            // Checked for each item reward before adding it. Room for all item rewards is checked
            // above, and this returns before currencies are given and before the mail is deleted.
            if(InventoryManager.Instance.IsFullInventory())
            {
                Toast.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
                return;
            }
            
            ItemInfo getItem = Singleton<ItemData>.Instance.GetItem(asset.itemID);

            if(getItem.canStack)
            {
                // A stackable reward is added one unit per call, with a freshly fetched ItemInfo
                // each time.
                for(int j=0; j<asset.amount; j++)
                {
                    InventoryManager.Instance.AddItem(Singleton<ItemData>.Instance.GetItem(asset.itemID), 1);
                }
            }else
            {
                // 나누어 먹임
                if(asset.amount == 1)
                {
                    // A single non-stackable reward keeps the quality and reinforce level given in
                    // the mail.
                    getItem.itemQuality     = asset.itemQuility;
                    getItem.reinforceLevel  = asset.reinforce;
                    getItem.SetData();
                    
                    InventoryManager.Instance.AddItem(getItem, 1);
                }else
                {
                    // Several non-stackable units re-check empty slots against the amount before
                    // adding any of them.
                    if(InventoryManager.Instance.GetEmptySlotCount() < asset.amount)
                    {
                        Toast.Instance.Show(eToastType.CenterMessage, eToastMessage.FullInventory);
                        return;
                    }
                    
                    for(int j=0; j<asset.amount; j++)
                    {
                        // A quality of None uses the item's default data. Any other quality uses
                        // the GetItem overload that builds the item at that quality.
                        if(asset.itemQuility == eItemQuality.None)
                        {
                            getItem = Singleton<ItemData>.Instance.GetItem(asset.itemID);
                        }else
                        {
                            getItem = Singleton<ItemData>.Instance.GetItem(asset.itemID, asset.itemQuility); // 아이템 품질에 맞춰서 생성
                        }
                        
                        InventoryManager.Instance.AddItem(getItem, 1);
                    }
                }
            }
        }
        
        // 재화 적용
        for(int i=0; i<mail.assetList.Count; i++)
        {
            AssetInfoClass asset = mail.assetList[i];
            if(asset.assetType == eAssetType.Item)
            {
                continue;
            }
            
            // Currencies are applied only after every item reward has been added. The returns
            // above therefore leave currencies unchanged and the mail undeleted.
            Singleton<DataManager>.Instance.UpdateAsset(asset.assetType, asset.amount);
        }
        
        // 메일 삭제
        Singleton<DataManager>.Instance.userData.DeleteMail(mail);
        
        // UI 업데이트
        gameObject.SetActive(false);
        mailBoxUI.UpdateInfo();
    }
}
