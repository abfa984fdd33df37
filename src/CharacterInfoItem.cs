/*
 * Shows one hero's stats, battle power and equipment slots, and moves items between the hero and
 * the shared inventory. SetHero fills in the stat names, rebuilds the slot icons from the hero's
 * item list and calls UpdateInfo for the values. Equipping first sends any item already in the
 * target slot back to InventoryManager as a copy. It then puts a copy of the new item on the hero
 * and removes the original from the inventory. UpdateInfo then refreshes the stats and
 * CharacterInventoryUI's auto-equip button.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class CharacterInfoItem : MonoBehaviour
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

    public UISprite icon;
	public UILabel heroName;	
	public UILabel statType;
	public UILabel statValue;
    public UILabel battlePowerLabel;
    public UILabel battlePowerValue;
    public GameObject[] slot;

    //===========================================================================
    // Variables (Private)
    //===========================================================================

    private UserCharacterInfo hero;
    private bool showItemDetailInfo;

    /// <summary>
    /// Indexed by equip slot type; CreateItemSlot fills one entry for each slot object.
    /// </summary>
    private Item[] itemSlot = new Item[ 10 ];
    private Item[] runeSlot = new Item[ 6 ];

    //===========================================================================
    // Functions (Public)
    //===========================================================================
    
    public void SetHero( UserCharacterInfo hero, bool showItemDetailInfo = true )
    {
        this.hero = hero;
        this.showItemDetailInfo = showItemDetailInfo;

        icon.spriteName = hero.unitID.ToString().ToLower();
        heroName.text = hero.GetHeroName();

        statType.text = string.Empty;
        
        // Stat types 0 to 13 each get one line, joined with line breaks and with none after the
        // last. This keeps the names lined up row by row with statValue, which UpdateInfo fills.
        for ( int i = 0; i < 14; ++i )
        {
            statType.text += Util.GetStatName( (eStatType)i, hero.GetJob() );

            if ( i < 13 ) {
                statType.text += "\r\n";
            }
        }

        battlePowerLabel.text = Locale.Text("전투력");
        CreateItemSlot();
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        statValue.text = string.Empty;

        for ( int i = 0; i < 14; ++i )
        {
			statValue.text += Singleton<StatData>.Instance.GetStatString( (eStatType)i, hero );

            if ( i < 13 ) {
                statValue.text += "\r\n";
            }
        }

        long power = hero.GetTotalBattlePower();

        // Powers above 10,000,000 are divided by 1000 with truncation and given a k suffix; for
        // example, 12,345,678 becomes 12345 before formatting.
        if ( power > 10000000L ) {
            power /= 1000;

            this.battlePowerValue.text = string.Format( "{0}k", power.ToNumberFormat() );
        }
        else {
            this.battlePowerValue.text = power.ToNumberFormat();
        }

		// 리스트의 오토 장착 아이콘 갱신
		SingletonMono_Destroyable<CharacterInventoryUI>.Instance.UpdateAutoEquipButton();
    }

    private void CreateItemSlot()
    {
        for ( int i = 0; i < this.slot.Length; ++i )
        {
            // Old slot icons are destroyed before new ones are created, so repeated SetHero calls
            // do not stack them.
            Util.DestroyChild( this.slot[ i ], true );
        }

        for ( int i = 0; i < this.slot.Length; ++i )
        {
            GameObject itemGO = Util.CreateGameObject( eGamePrefabType.UI, "Item" );
            itemGO.transform.SetParent( this.slot[ i ].transform );
            itemGO.transform.localPosition = Vector3.zero;
            itemGO.transform.localScale = Vector3.one;
            this.itemSlot[ i ] = itemGO.GetComponent<Item>();
        }

        List<ItemInfo> itemList = this.hero.GetCharacterItemList();

        for ( int i = 0; i < itemList.Count; ++i )
        {
            ItemInfo item = itemList[ i ];

            if ( item == null ) {
                continue;
            }

            if ( item.IsEquipped() == false ) {
                continue;
            }

            // The position in the item list is used as the slot index, so an equipped item at
            // position i fills slot i. Null or unequipped entries leave their slot blank.
            this.itemSlot[ i ].SetItem(item, showItemDetailInfo, showItemDetailInfo);
            this.itemSlot[ i ].SetItemSlot();
        }
    }

	public void SetAutoEquipItem(List<ItemInfo> itemList)
	{
		for (int i = 0; i < itemList.Count; ++i)
		{
			ItemInfo item = itemList[i];

			// 장착 아이템은 복사
			ItemInfo equipItem = item.ShallowCopy(false);
			// Each copy goes into the slot named by its toEquipSlotType with no refresh per item;
			// UpdateInfo runs once after the loop.
			SetEquipItem(equipItem, equipItem.toEquipSlotType, false);

			// 장착 아이템은 인벤에서 제거
			SingletonMono_Destroyable<InventoryManager>.Instance.RemoveItem(item);
		}

		UpdateInfo();
	}

	public void SetEquipItem(ItemInfo item, bool updateInfo = true)
	{
		SetEquipItem(item.ShallowCopy(false), this.hero.GetEquipmentSlotType(item), updateInfo);
		SingletonMono_Destroyable<InventoryManager>.Instance.RemoveItem(item);
	}

    private void SetEquipItem( ItemInfo item, eEquipSlotType slot, bool updateInfo = true )
    {
        // 착용할 슬롯에 아이템이 있으면 먼저 제거.
        this.RemoveItem( this.itemSlot[ (int)slot ].GetItem() );

        // The slot's old item is unequipped and returned to the inventory before the new one is
        // equipped, so the slot is freed first.
        this.hero.EquipItem( item, slot );

        // 선택창에 있는 아이템으로 교체.
        this.itemSlot[ (int)slot ].SetItem( item );
        this.itemSlot[ (int)slot ].SetItemSlot();

        if ( updateInfo == true ) {
            this.UpdateInfo();
        }
    }

    /// <summary>
    /// A null item, such as one from an empty slot, is ignored.
    /// </summary>
    public void RemoveItem( ItemInfo item, bool updateInfo = false )
    {
        if ( item == null ) {
            return;
        }

        // 캐릭터가 보유한 아이템에서 제거.
        this.hero.UnequipItem( item );

        // 인벤토리에 등록.
        SingletonMono_Destroyable<InventoryManager>.Instance.AddItem( item.ShallowCopy(false), 1 );

        // 아이템 슬롯 아이콘 교체.
        item.SetEmpty();

        if ( updateInfo == true ) {
            this.UpdateInfo();
        }
    }

    public UserCharacterInfo GetHero()
    {
        return this.hero;
    }
}
