/*
 * Fills a scrolling PvP log list from the server. Show clears the grid, shows the empty-log label
 * and requests the list. The server answer arrives in OnResult, which stores the array and has
 * AddItem create one BattleLogItem per entry. ResetView then snaps the scroll panel back to its
 * starting pose.
 */
using UnityEngine;

public class BattleLog : MonoBehaviour, iWWWResult
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

	public UIPanel panel;
	public UIGrid grid;
    public UILabel info;
    public UILabel title;

	//===========================================================================
	// Variables (Private)
	//===========================================================================
	
	private Server1.BattleLogInfoClass[] list;
	private SpringPanel springPanel;
	
	//===========================================================================
	// Functions (Public)
	//===========================================================================
	
	public void Show()
	{
        this.info.gameObject.SetActive( true );
		// Puts the scroll panel one depth above this object's own panel so the list draws over it.
		panel.depth = GetComponent<UIPanel>().depth + 1;

		Util.DestroyChild( grid.gameObject, true );

		Util.SetTitleFont( title );
        title.text = Locale.Text( "PvP 로그" );
        info.text = Locale.Text( "PvP 전투 로그가 없습니다." );
        SingletonMono<WWWManager>.Instance.CallServerAPI( this, eServerAPIType.BattleLogList );
	}

	private void AddItem()
	{
        // The empty-log label stays visible only when the server returned zero entries.
        if ( list.Length > 0 ) {
            this.info.gameObject.SetActive( false );
        }
        else {
            this.info.gameObject.SetActive( true );
        }

        for ( int i = 0; i < list.Length; ++i )
        {
            GameObject obj = Util.CreateGameObject( eGamePrefabType.UI, "BattleLogItem" );
            obj.transform.SetParent( grid.transform );
            obj.transform.localScale = new Vector3( 1, 1, 1 );
            obj.transform.localPosition = Vector3.zero;

            BattleLogItem item = obj.GetComponent<BattleLogItem>();
			item.Init( list[ i ] );
        }

		ResetView();
	}

	private void ResetView()
	{
		grid.Reposition();
		
		// Resets the scroll to its starting pose. The SpringPanel is then stopped and retargeted
		// to this position so it does not pull the panel back to where it was scrolled before.
		panel.transform.localPosition = new Vector3( 0, -261.4f, 0 );
		panel.clipOffset = new Vector2( 0, -124.5f );

		if ( springPanel == null )
			springPanel = panel.transform.GetComponent<SpringPanel>();

		if ( springPanel != null )
		{
			springPanel.StopAllCoroutines();
			springPanel.target = panel.transform.localPosition;
		}
	}
    
    public void OnResult( eServerAPIType apiType, eServerResult result, object data )
    {
        if ( apiType == eServerAPIType.BattleLogList )
    	{
			// On failure the stored list is left as it was and an error popup is shown; answers
			// for other API types are ignored.
			if ( result == eServerResult.Success ) {
				Server1.BattleLogDataClass p = (Server1.BattleLogDataClass)data;
                this.list = p.battleLogList;

				AddItem();
			}
			else {
				SingletonMono_Destroyable<SystemPopupManager>.Instance.Show( Server1.eSystemPopupType.ErrorConnectToServer, string.Empty, string.Empty, string.Empty );
			}
    	}
    }
}
