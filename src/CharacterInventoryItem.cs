/*
 * One selectable hero icon in the character list. Selecting it first clears every selection in
 * CharacterInventoryList, so only this item shows its frame. By default, selecting it also loads
 * the hero into CharacterInventoryUI. Update keeps a new-gear icon in step with whether auto-equip
 * items exist for the hero.
 */
using UnityEngine;
using Server1;

public class CharacterInventoryItem : MonoBehaviour
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================
	
	public GameObject selectFrame;
	public UISprite icon;
	public UserCharacterInfo hero;
	public UISprite newIcon; // 신규 장비 아이콘

	//===========================================================================
	// Variables (Private)
	//===========================================================================

	private bool selected;
	private bool inited;

	//===========================================================================
	// Functions (Public)
	//===========================================================================
	
	public void Init( UserCharacterInfo hero )
	{
		this.hero = hero;
		this.icon.spriteName = hero.unitID.ToString().ToLower();

		this.selectFrame.SetActive( false );

		this.inited = true;
	}

	private void Update()
	{
		// Nothing runs until Init has set the hero.
		if ( this.inited == false ) {
			return;
		}

		if ( gameObject.activeSelf == false ) {
			return;
		}

		// Frames whose count is a multiple of 30 are skipped; every other frame queries the
		// inventory again.
		if ( Time.frameCount % 30 == 0 ) {
			return;
		}

		// 신규 장비 아이콘
		this.newIcon.gameObject.SetActive( SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsExistAutoEquipItem( this.hero ) );
	}

	public void SetSelect(bool updateInventory = true)
	{
		SingletonMono_Destroyable<CharacterInventoryList>.Instance.SetUnselect();

		this.selectFrame.SetActive( true );
		this.selected = true;

        // Passing false only moves the highlight. CharacterInventoryList.SetSelectHero does this
        // when the UI has already loaded the hero.
        if ( updateInventory == true ) {
            SingletonMono_Destroyable<CharacterInventoryUI>.Instance.SetCharacterInventory( this.hero );
        }
	}

	public void SetUnselect()
	{
		this.selectFrame.SetActive( false );
		this.selected = false;
	}

	public bool IsSelected()
	{
		return this.selected;
	}
    
	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
		SetSelect();
	}
}
