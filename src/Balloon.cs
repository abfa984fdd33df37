/*
 * Shows a speech balloon that tracks a unit's head on screen for a set time and then hides itself.
 * A pooled instance is set up through Init with its pool handle, text, unit and duration. Show
 * puts new text on the unit that is already stored. Each frame, Update moves the balloon to the
 * unit's head and advances a timer. When the timer reaches the duration, DoHide deactivates the
 * balloon, informs BalloonManager and returns it to the pool.
 */
using UnityEngine;
using System.Collections;

public class Balloon : MonoBehaviour
{
	//===========================================================================
	// Variables (Public)
	//===========================================================================

	public UILabel content;
	public UISprite frame;
	public GameObject bottom;
	
	public UIPanel panel;
	public GameObject contentObject;	

	//===========================================================================
	// Variables (Private)
	//===========================================================================

	private float sumTime = 0;
	private float showTime = 5.0f; // 말풍선 출력 시간.
    private Vector3 mainScreenPos = Vector3.zero;
    private Vector3 uiWorldPos = Vector3.zero;
	public PoolingObjectInfo poi;
    private Unit unit;

	//===========================================================================
	// MonoBehaviour Functions
	//===========================================================================

	public void Init( PoolingObjectInfo poi, string text, Unit unit, float duration )
    {
        // A null unit stops setup entirely, so no pool handle, unit, duration or text is set.
        if ( unit == null ) {
            return;
        }

		this.poi = poi;
        this.unit = unit;

        contentObject.SetActive( true );
        this.showTime = duration;
		Init();
       
		StartCoroutine( coInit( text, unit ) );
    }

	private void Init()
	{
        sumTime = 0f;

        panel.depth = 0;
        UpdatePos();
	}

	public void Show( string text, float duration )
	{
        contentObject.SetActive( true );
        this.sumTime = 0f;
        this.showTime = duration;
		UpdatePos();
        
		StartCoroutine( coInit( text, unit ) );
	}

    private IEnumerator coInit( string text, Unit unit )
    {
		content.text = text;

    	// Waits one frame after setting the text before reading the label size, so the frame is
    	// sized from the label after the text change. For example, a 120x40 label gives a 150x63
    	// frame.
    	yield return null;

		frame.width = content.width + 30;
		frame.height = content.height + 23;

		UpdatePos();
    }

	private void Update()
	{
		if ( GameManager.IsInited() == false ) {
			return;
		}

		// 일시 정지 상태.
		if ( SingletonMono_Destroyable<GameManager>.Instance.IsPause() == true ) {
			return;
		}

		UpdatePos();

        // Paused frames return earlier, so pause time does not count toward the duration. A
        // duration of 0 hides the balloon on the first unpaused frame.
        if ( this.sumTime < this.showTime ) {
            this.sumTime += Time.deltaTime;
        }
        else {
			this.sumTime = 0f;
			DoHide();
        }
	}

	private void UpdatePos()
	{
		this.transform.position = unit.GetHeadPos().ToUIPosFromWorldPos();
	}

    //===========================================================================
    // Functions (Public)
    //===========================================================================
    
    public void DoHide()
	{
		gameObject.SetActive( false );
		SingletonMono_Destroyable<BalloonManager>.Instance.DoDestroy( this );
		SingletonMono<PoolingManager>.Instance.ReturnInPooling( poi );
	}
}
