/*
 * Shows one hero skill as a row with its icon, name and level, short description, and a
 * gold-priced button for one more level. Init stores the skill and has to run first, since Update
 * does nothing until it has. UpdateInfo redraws the text and decides whether the button is usable.
 * It runs on every 30th frame, after a level-up, and when the skill info box reports back through
 * OnResult.
 */
using UnityEngine;
using Server1;

public class HeroInfoSkillItem : MonoBehaviour, iMessageBox
{
	public UISprite icon;
	public UILabel skillName;
	public UILabel skillDesc;
	public UISprite assetIcon;
	public UILabel assetAmount;
	public UILabel levelUpLabel;
	public UIButton levelUpButton;
	public BoxCollider buttonCollider;

	private SkillData skill;
	/// <summary>
	/// Set by Init; it keeps Update from reading skill before one has been assigned.
	/// </summary>
	private bool inited;

	public void	 Init(SkillData skill)
	{
		this.skill = skill;

		icon.atlas = skill.GetAtlas();
		icon.spriteName = skill.GetIcon();

		levelUpLabel.text = string.Format("+1 {0}", Locale.Text("레벨업"));

		inited = true;

		UpdateInfo();
	}

	void Update()
	{
		if (!inited)
			return;

		if (!gameObject.activeSelf)
			return;

		// Refreshes only on every 30th frame, which is about twice a second at 60 frames per
		// second, so the cost and affordability shown can lag behind gold changes made elsewhere.
		if (Time.frameCount % 30 != 0)
			return;

		UpdateInfo();
	}

	public void ShowQuestArrow()
	{
		if (!gameObject.activeSelf)
			return;

		if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroSkillLevelUp)
        	SelectArrow.Instance.DoShow(levelUpButton.gameObject);
	}

	void UpdateInfo()
	{
		skillName.text = string.Format("{0} Lv.{1}", skill.GetSkillName(), skill.level);
		skillDesc.text = skill.GetShortSkillDescription();
		assetAmount.text = skill.GetLevelUpCost(1).ToAbbFormat();
		// The button is usable only when the skill allows one more level and the player holds
		// enough gold for it; the gold check is skipped when the level check already fails.
		levelUpButton.isEnabled = skill.CanLevelUp(1);

		if (levelUpButton.isEnabled)
		{
			levelUpButton.isEnabled = DataManager.Instance.IsEnoughAsset(eAssetType.Gold, skill.GetLevelUpCost(1));
		}

		// The collider is switched on exactly when the button is disabled, and off while the
		// button is usable.
		buttonCollider.enabled = !levelUpButton.isEnabled;
	}

	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
		MessageBoxManager.Instance.Show(this, eMessageBoxType.SkillInfo, skill);
	}

	public void OnClick_LevelUp()
	{
		SoundManager.PlayButtonClick();

		// Gold is checked again here because the button state may be up to 30 frames old.
		if (DataManager.Instance.IsEnoughAsset(eAssetType.Gold, skill.GetLevelUpCost(1)))
		{
            NGUIEffectManager.Instance.ShowEffect(eEffectType.LevelUpEffect, icon, 0.5f);
			// The cost is read before DoIncreaseLevel, so the player pays the price for the
			// current level.
			DataManager.Instance.UpdateAsset(eAssetType.Gold, -skill.GetLevelUpCost(1));
			skill.DoIncreaseLevel(1);
			UpdateInfo();

			if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.HeroSkillLevelUp)
			{
				SelectArrow.Instance.DoHide();
				MissionManager.Instance.SetCompleteCurrentMission(true);
			}
		}
		else
		{
			MessageBoxManager.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.Gold, skill.GetLevelUpCost(1));
		}
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		if (messageBoxType == eMessageBoxType.SkillInfo)
		{
			UpdateInfo();
		}
		else if (messageBoxType == eMessageBoxType.NotEnoughAssetConfirm)
		{

		}
	}
}
