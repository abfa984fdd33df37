/*
 * Builds and scrolls the horizontal list of purchased heroes in the character window. Show clears
 * the grid, and 0.1 seconds later AddHeroList creates one CharacterInventoryItem for each
 * purchased hero. It preselects the hero that HeroUI has selected. heroList mirrors the created
 * items and is what SetUnselect, GetSelectedHero and SetSelectHero search. SetSelectHero also
 * scrolls the panel to the chosen index.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class CharacterInventoryList : SingletonMono_Destroyable<CharacterInventoryList>
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

    public GameObject container;

	public UIPanel panel;
	public UIGrid grid;
	
	//===========================================================================
	// Variables (Private)
	//===========================================================================
	
	private SpringPanel springPanel;
	private List<CharacterInventoryItem> heroList = new List<CharacterInventoryItem>();
    
	//===========================================================================
	// Functions
	//===========================================================================
	
	public void Show()
	{
		this.container.SetActive( true );
        Util.DestroyChild( grid.gameObject, true );

        // Invoke looks the method up by name, so renaming AddHeroList breaks this call.
        this.Invoke( "AddHeroList", 0.1f );
	}

	public void Hide()
	{
		this.container.SetActive( false );
	}

	private void AddHeroList()
	{
        heroList.Clear();

		List<UserCharacterInfo> list = Singleton<DataManager>.Instance.userData.userCharacterData.GetPurchasedCharacterList( true );
		
		for ( int i = 0; i < list.Count; ++i )
		{
            GameObject obj = Util.CreateGameObject(eGamePrefabType.UI, "CharacterInventoryItem");
            obj.transform.SetParent(grid.transform);
			obj.transform.localScale = new Vector3( 1, 1, 1 );
			obj.transform.localPosition = Vector3.zero;
			
			CharacterInventoryItem item = obj.GetComponent<CharacterInventoryItem>();
			item.Init( list[ i ] );

			if ( SingletonMono_Destroyable<HeroUI>.Instance.GetSelectedHero() == list[ i ] )	{
				// Selecting with true also loads that hero into CharacterInventoryUI.
				item.SetSelect(true);
			}

            heroList.Add( item );
		}
        
		grid.Reposition();
        ResetView();
	}

    private void ResetView( int focusIndex = -1 )
    {
        grid.Reposition();

        Vector3 gridDefaultPos = new Vector3( 0, -0.91f, 0 );
        Vector3 panelDefaultClipOffset = new Vector2( 199.2f, 0 );
        // Full scroll extent at 40.72222 per hero; for example, 10 heroes give 407.2222.
        float width = heroList.Count * 40.72222f;

        // Indexes below five, including -1, keep the default view.
        if ( focusIndex < 5 ) {
            panel.transform.localPosition = gridDefaultPos;
            panel.clipOffset = panelDefaultClipOffset;
        }
        else if ( focusIndex != -1 ) {
            // For example, index 7 with a cellWidth of 40 moves 280. Panel x becomes -280, clamped
            // to the range from -width to 0, and clip offset x becomes 479.2, clamped to the range
            // from 0 to 199.2 + width.
            float moveX = focusIndex * grid.cellWidth;

            panel.transform.localPosition = gridDefaultPos + new Vector3( Mathf.Clamp( -moveX, -width, 0 ), 0, 0 );
            panel.clipOffset = new Vector2( Mathf.Clamp( panelDefaultClipOffset.x + moveX, 0, panelDefaultClipOffset.x + width ), 0 );
        }
        else {
            panel.transform.localPosition = gridDefaultPos;
            panel.clipOffset = panelDefaultClipOffset;
        }

        // The SpringPanel is stopped and retargeted to the new position so it does not animate the
        // panel back.
        if ( springPanel == null ) {
            springPanel = panel.transform.GetComponent<SpringPanel>();
        }

        if ( springPanel != null ) {
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }

	public void SetUnselect()
	{
		for ( int i = 0; i < heroList.Count; ++i )
		{
			heroList[ i ].SetUnselect();
		}
	}

	public UserCharacterInfo GetSelectedHero()
	{
		// Returns the first selected item's hero, or null if none is selected.
		for ( int i = 0; i < this.heroList.Count; ++i ) {
			if ( this.heroList[ i ].IsSelected() ) {
				return this.heroList[ i ].hero;
			}
		}

		return null;
	}

	public void SetSelectHero( UserCharacterInfo hero )
	{
		for ( int i = 0; i < this.heroList.Count; ++i )
		{
			// Matches by reference; a hero that is not in the list changes nothing.
			if ( this.heroList[ i ].hero == hero ) {
				this.heroList[ i ].SetSelect( false );
				ResetView( i );
				break;
			}
		}
	}
}
