/*
 * Displays one PvP log entry with the opponent's portrait, name, mode, date and result. Clicking
 * it opens the opponent's profile in a message box.
 */
using UnityEngine;

public class BattleLogItem : MonoBehaviour, iMessageBox
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

	public UISprite portrait;
	public UILabel nickname;
	public UILabel description;
    public UILabel result;
    public UILabel rating;

    //===========================================================================
    // Variables (Private)
    //===========================================================================

    private Server1.BattleLogInfoClass log;

	//===========================================================================
	// Functions (Public)
	//===========================================================================
	
	public void Init( Server1.BattleLogInfoClass log )
	{
        this.log = log;
		portrait.spriteName = Util.GetPortrait( log.portraitIndex );
		nickname.text = log.nickname;
		// Keeps the first 11 characters of the date string; a shorter string would make Substring
		// throw.
		description.text = string.Format( "{0}({1})", Util.GetPvPName(log.pvpType), log.date.Substring( 0, 11 ) );

        // Any result other than Win is shown as a defeat. The rating change is fixed text: +5 for
        // a win and -3 otherwise.
        if ( log.result == Server1.eBattleResult.Win ) {
            result.text = Locale.Text("승리");
            rating.text = string.Format("+{0}", 5 );
        }
        else {
            result.text = Locale.Text( "패배" );
            rating.text = string.Format( "-{0}", 3 );
        }
    }
    
	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show( this, eMessageBoxType.ShowUserInfo, log.opponentID );
	}

    /// <summary>
    /// The profile box's result is not acted on here.
    /// </summary>
    public void OnResult( eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go )
    {
    }
}
