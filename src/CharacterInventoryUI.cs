/*
 * Runs the character equipment window. Show pauses the game without the pause UI, subscribes to
 * swipes, opens the hero list and schedules the auto-equip tutorial arrow. Hide undoes the pause
 * and the subscription and refreshes the main inventory. The hero list calls
 * SetCharacterInventory, which loads the hero into CharacterInfoItem and records it as
 * selectedHero. Prev and next step through the purchased-hero order, relative to the hero shown in
 * CharacterInfoItem, and keep the list highlight in step. Auto-equip asks for confirmation in a
 * message box and finishes in OnResult.
 */
using System.Collections.Generic;
using Server1;
using UnityEngine;

public class CharacterInventoryUI : SingletonMono_Destroyable<CharacterInventoryUI>, iMessageBox
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

	public GameObject window;
	public UIButton prev;
	public UIButton next;
	public UIButton autoEquip;
	public UILabel autoEquipLabel;
	public CharacterInfoItem characterInfoItem;
	public CharacterInventoryList characterInventoryList;

	// 자동 장착 튜토리얼 프레임
	public GameObject autoEquipFrame;
    public UILabel title;

	//===========================================================================
	// Variables (Private)
	//===========================================================================

	private bool show = false;
	/// <summary>
	/// The hero that auto-equip and CanEquipItem work on. It becomes null after the window is
	/// closed with the close button.
	/// </summary>
	private UserCharacterInfo selectedHero;
    
	//===========================================================================
	// Functions (Public)
	//===========================================================================
	
	public void BattleUpdate()
	{
		// Runs only every 60th frame to limit inventory scans during battle.
		if ( Time.frameCount % 60 != 0 ) {
			return;
		}

		UpdateAutoEquipButton();
	}

	public void ShowOrHide()
	{
		// 미션 중이면 보상메시지 숨기기
		if ( SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.AutoEquipItem )
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
		}

		if ( IsShow() ) {
			Hide();
		}
		else {
			Show();
		}
	}

    private void DeviceManager_wipeEvent( eSwipeDirection direction )
    {
        // A swipe acts only when the matching button is enabled, so it cannot step past either end
        // of the list.
        if ( direction == eSwipeDirection.Left ) {
            if ( this.prev.isEnabled == true ) {
                SetPrev();
            }
        }
		else if ( direction == eSwipeDirection.Right ) {
            if ( this.next.isEnabled == true ) {
                SetNext();
            }
		}
    }

	public void Show()
	{
        SingletonMono_Destroyable<GameManager>.Instance.SetPause( true, false );
        // Show adds this handler and Hide removes it, so they must be called in pairs to avoid
        // duplicate or leftover subscriptions.
        DeviceManager.wipeEvent += this.DeviceManager_wipeEvent;

		this.show = true;

		// 팝업 애니메이션 재생.
        SingletonMono_Destroyable<UIManager>.Instance.PopupAnimation( this.window, this.window, PopupAnimationType.Open );

		// 영입한 캐릭터 리스트.
		this.characterInventoryList.Show();
                
        Util.SetTitleFont( title );
        this.title.text = Locale.Text("캐릭터 정보");
		this.autoEquipLabel.text = Locale.Text("자동 장착");
        // Prev starts disabled; UpdateButton sets both buttons once a hero is loaded.
        this.prev.isEnabled = false;

		// 미션 중이면 보상메시지 표시
		Invoke( "ShowAutoEquipArrow", 0.5f );
	}

	private void ShowAutoEquipArrow()
	{
		if ( SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.AutoEquipItem )
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoShow( this.autoEquipFrame, 300 );
		}
	}

	public void Hide()
	{
        // An inactive window returns before anything is undone.
        if ( gameObject.activeInHierarchy == false ) {
            return;
        }

        DeviceManager.wipeEvent -= this.DeviceManager_wipeEvent;

        SingletonMono_Destroyable<GameManager>.Instance.SetPause( false, false );
		this.show = false;
		
		// 팝업 애니메이션 재생.
        SingletonMono_Destroyable<UIManager>.Instance.PopupAnimation( this.window, this.window, PopupAnimationType.Close );
        		
		// 영입한 캐릭터 리스트.
		this.characterInventoryList.Hide();

		// 메인 인벤토리에 장비 변경 화살표 표시.
		SingletonMono_Destroyable<InventoryUI>.Instance.ShowQuestArrow();

		// 메인 인벤토리 장착 장비 갱신.
		SingletonMono_Destroyable<InventoryUI>.Instance.CheckExistNewEquip();
	}
    
    public bool IsShow()
    {
        return this.show;
    }
        
    public void SetCharacterInventory( UserCharacterInfo hero )
    {
        this.characterInfoItem.SetHero( hero );
        this.selectedHero = hero;

		// 자동장착 버튼 상태 갱신
        this.UpdateAutoEquipButton();

        this.UpdateButton();
    }
    
    //===========================================================================
    // Functions (Private)
    //===========================================================================
    
	public void OnClick_Hide()
	{
		// Clearing the hero makes UpdateAutoEquipButton and CanEquipItem do nothing until another
		// hero is loaded.
		this.selectedHero = null;

		SoundManager.PlayButtonClick();
		Hide();
	}
	
	//신규 장비 아이템 장착
	public void OnClick_AutoEquip()
	{
		SoundManager.PlayButtonClick();

		// 선택된 캐릭터에 장착할 수 있는 장비 장착
		List<SelectItemInfo> equipList = SingletonMono_Destroyable<InventoryManager>.Instance.GetEquipAbleItemInfoList( this.selectedHero );
		// With nothing to equip, the click does nothing and no message box is shown.
		if ( equipList.Count == 0 ) {
			return;
		}

		// 장착 확인 메시지창 생성
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show( this, eMessageBoxType.AutoEquipItem, equipList );
	}
	
	public void OnClick_Prev()
	{
		SoundManager.PlayButtonClick();
        SetPrev();
	}

    private void SetPrev()
    {
        UserCharacterInfo hero = GetPrevHero();
        SetCharacterInventory( hero );
        SingletonMono_Destroyable<CharacterInventoryList>.Instance.SetSelectHero( hero );

        this.UpdateButton();
    }

	public void OnClick_Next()
	{
		SoundManager.PlayButtonClick();
        SetNext();
	}

    private void SetNext()
    {
        UserCharacterInfo hero = GetNextHero();
        SetCharacterInventory( hero );
        SingletonMono_Destroyable<CharacterInventoryList>.Instance.SetSelectHero( hero );

        this.UpdateButton();
    }

	private void UpdateButton()
	{
        UserCharacterInfo hero = this.GetPrevHero();
        UserCharacterInfo nextHero = this.GetNextHero();

        // Each button is enabled only when a neighbour exists; GetPrevHero and GetNextHero define
        // the order.
        if ( hero == null ) {
            this.prev.isEnabled = false;
        }
        else {
            this.prev.isEnabled = true;
        }

        if ( nextHero == null ) {
            this.next.isEnabled = false;
        }
        else {            
            this.next.isEnabled = true;
        }
	}
	
	public void UpdateAutoEquipButton()
	{
		if ( this.selectedHero == null ) {
			return;
		}

		autoEquip.isEnabled = IsExistAutoEquipItem ( selectedHero );
	}

	public bool IsExistAutoEquipItem( UserCharacterInfo hero )
	{
		// CharacterInventoryItem polls this for each hero to drive its new-gear icon.
		return SingletonMono_Destroyable<InventoryManager>.Instance.ExistAutoEquipItem( hero );
	}
	
	public void OnResult( eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go )
	{
		// 자동 아이템 장착
		if ( messageBoxType == eMessageBoxType.AutoEquipItem )
		{
			// Yes refreshes the auto-equip button and re-sorts the inventory. Any other answer
			// brings the tutorial arrow back while that mission is active.
			if ( result == eMessageBoxResult.Yes ) {
				// 아이템을 장착했으니 오토 장착버튼 갱신.
				this.UpdateAutoEquipButton();

				// 캐릭터에 따른 장착 아이템 갱신
                SingletonMono_Destroyable<InventoryManager>.Instance.Sort();
			}
			else {
				ShowAutoEquipArrow();
			}
		}
	}

    private UserCharacterInfo GetPrevHero()
    {
		List<UserCharacterInfo> list = Singleton<DataManager>.Instance.userData.userCharacterData.GetPurchasedCharacterList( true );

		// Finds the shown hero's position in the purchased list and returns the hero before it.
		// For example, with [A, B, C], showing B gives A, while showing A gives null, as does a
		// hero that is not in the list.
		for ( int i = 0; i < list.Count; ++i ) {
            if ( this.characterInfoItem.GetHero() == list[ i ] ) {
                if ( i - 1 < 0 ) {
                    return null;
                }
                else {
                    return list[ i - 1 ];
                }
			}
		}
        
        return null;
    }

    private UserCharacterInfo GetNextHero()
    {
        List<UserCharacterInfo> list = Singleton<DataManager>.Instance.userData.userCharacterData.GetPurchasedCharacterList( true );

        for ( int i = 0; i < list.Count; ++i )
        {
            if ( this.characterInfoItem.GetHero() == list[ i ] ) {
                // The last hero has no next one, so the next button is disabled there.
                if ( i + 1 >= list.Count ) {
                    return null;
                }
                else {
                    return list[ i + 1 ];
                }
            }
        }

        return null;
    }

    public bool CanEquipItem( ItemInfo item )
    {
        // With no selected hero, nothing can be equipped.
        if ( this.selectedHero == null ) {
            return false;
        }

        return this.selectedHero.CanEquipmentItem( item );
    }
}
