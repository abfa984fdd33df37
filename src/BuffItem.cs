/*
 * Drives one in-game buff button, either pause or speed-up, which toggles on click. SetEnable
 * applies the state, either pausing through UIManager or changing GameManager's game speed, with
 * optional toasts. For the speed button, Update refreshes the remaining-time label every 20th
 * frame. Once the saved speed time runs out, the button turns the buff off and hides itself
 * through SetActive.
 */
using UnityEngine;

public class BuffItem : MonoBehaviour
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

	public UISprite icon;
	public GameObject effect;
	public eBuffMenuType buffMenuType;

    public GameObject remainTimeObject;
    public UILabel remainTime;

    //===========================================================================
    // Variables (Private)
    //===========================================================================

    private bool enableBuff = false;
	
	//===========================================================================
	// Functions (Public)
	//===========================================================================
	
	public void OnClick_Item()
	{
        // Clicks are ignored while the character inventory window is open.
        if ( SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow() == true ) {
            return;
        }

		SoundManager.PlayButtonClick();

        SetEnable( !enableBuff );

        if ( buffMenuType == eBuffMenuType.Speed ) {
            this.remainTimeObject.SetActive( true );
        }
        else {
            this.remainTimeObject.SetActive( false );
        }
        
        UpdateTimeInfo();
	}

    /// <summary>
    /// showMessage only silences the speed toasts; the pause toasts are always shown.
    /// </summary>
    private void SetEnable( bool enable, bool showMessage = true )
	{
        this.enableBuff = enable;
		effect.SetActive( enable );
        
        if ( enable == true ) {
			switch ( buffMenuType )
			{
				case eBuffMenuType.Pause:
					SingletonMono_Destroyable<UIManager>.Instance.SetPause( true );
                    SingletonMono_Destroyable<Toast>.Instance.Show( eToastType.NormalMessage, Locale.Text( "게임이 일시 정지 되었습니다." ), string.Empty );
					break;
				case eBuffMenuType.Speed:
		            // Boosted speed is 2.5 scaled by the artifact bonus; for example, a bonus of
		            // 0.2 gives 2.5 + 0.5 = 3.0.
		            float originSpeed = 2.5f;
		            float speedBonus = Singleton<DataManager>.Instance.userData.userArtifactData.GetAbilityValue( Server1.eArtifactAbilityType.GameSpeedUpDurationIncrease );
		            SingletonMono_Destroyable<GameManager>.Instance.SetGameSpeed( originSpeed + ( originSpeed * speedBonus ) );
                    
                    if ( showMessage == true ) {
                        SingletonMono_Destroyable<Toast>.Instance.Show( eToastType.NormalMessage, Locale.Text( "게임 속도 2배속이 활성화 되었습니다." ), string.Empty );
                    }
					break;
			}
		}
		else {
			switch ( buffMenuType )
			{
				case eBuffMenuType.Pause:
					SingletonMono_Destroyable<UIManager>.Instance.SetPause( false );
                    SingletonMono_Destroyable<Toast>.Instance.Show( eToastType.NormalMessage, Locale.Text( "게임 일시 정지가 해제 되었습니다." ), string.Empty );
					break;
				case eBuffMenuType.Speed:
                    SingletonMono_Destroyable<GameManager>.Instance.SetGameSpeed( 1.5f );

                    if ( showMessage == true ) {
                        SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("게임 속도 2배속이 비활성화 되었습니다."), string.Empty );
                    }
                    break;
			}
		}
    }

    private void Update()
    {
        if ( GameManager.IsInited() == false ) {
            return;
        }
        
        // Refreshes only on frames whose count is a multiple of 20.
        if ( Time.frameCount % 20 != 0 ) {
            return;
        }

        UpdateTimeInfo();
    }

    private void UpdateTimeInfo()
    {
        if ( this.buffMenuType != eBuffMenuType.Speed ) {            
            return;
        }

        bool isRemainTimeSpeed = Singleton<DataManager>.Instance.userData.userSaveData.IsRemainSpeedTime();
        this.remainTimeObject.SetActive( isRemainTimeSpeed );

        // When the speed time is used up, the flag is cleared. SetActive(false) then hides the
        // button and, through SetEnable(false, false), sets the game speed to 1.5 without a toast.
        if ( isRemainTimeSpeed == false ) {
            this.enableBuff = false;
            SetActive( false );
            return;
        }

        this.remainTime.text = Singleton<DataManager>.Instance.userData.userSaveData.GetRemainTimeForSpeed();
    }

    /// <summary>
    /// Shows or hides the button and sets the buff to match, with the speed toasts suppressed.
    /// </summary>
    public void SetActive( bool active )
    {
        gameObject.SetActive( active );
        SetEnable( active, false );
    }
}
