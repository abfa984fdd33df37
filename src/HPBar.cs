/*
 * Keeps a pooled health bar over one unit. Init binds the unit and its pool entry. BattleUpdate
 * hides the bar at full health or on death; otherwise it projects the unit's bar anchor through
 * the main camera and then the UI camera to place it. Remove hands the bar back to the pool.
 */
using UnityEngine;

public class HPBar : MonoBehaviour
{	
	public UISprite frame;
	public UISprite bar;

	private Unit unit;

	private bool inited = false;
	private PoolingObjectInfo poi;

	private int frameWidth = 0;
	private int barWidth = 0;

	public void Init(PoolingObjectInfo poi, Unit unit)
	{
		this.poi = poi;
		this.unit = unit;

		bar.fillAmount = 1f;

		inited = true;

		// Widths are captured only on the first Init, so SetScale on a reused bar always scales
		// from the prefab size: scale 0.5 on width 120 gives 60, not a shrinking value.
		if(frameWidth == 0)
		{
			frameWidth = frame.width;
			barWidth = bar.width;
		}
		
		if(unit.IsMaxHp() == true)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}

	public void UpdateHPBar()
	{
		bar.fillAmount = unit.GetHPRatio();
	}

	public void Remove()
	{
		PoolingManager.Instance.ReturnInPooling(poi);
	}

	public void BattleUpdate()
	{
		if(inited == false)
			return;

		if(unit == null)
			return;

		if(unit.IsMaxHp() == true || unit.IsDead() == true)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);

		Vector2 screenPos = UIManager.Instance.mainCamera.WorldToScreenPoint(unit.GetHpBarPosWorldPos());
		Vector2 uiPos = UIManager.Instance.uiCamera.ScreenToWorldPoint(screenPos);

		transform.position = uiPos;
	}

    public void SetSow(bool show)
    {
        BattleUpdate();
    }

    public void SetScale(float scale)
    {
        frame.width = Mathf.FloorToInt(frameWidth * scale);
        bar.width = Mathf.FloorToInt(barWidth * scale);
    }
}
