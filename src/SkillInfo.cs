/*
 * Shows a skill's icon, level, description and +10/+1 level-up costs, and spends gold to raise its
 * level. Show stores the skill, and UpdateInfo refreshes the text and button states. Update also
 * calls UpdateInfo every 30th frame so button states follow changes in gold. Each button is
 * enabled only when the skill can take that many levels and gold covers the cost.
 */
using UnityEngine;
using Server1;

public class SkillInfo : MonoBehaviour, iMessageBox
{
	public UILabel title;
	public UILabel desc;
	public UISprite icon;
	public UILabel[] amount;
	public UILabel[] buttonLabel;
	public UIButton[] buttonLevelUp;
	public UIWidget frame;
	
	private SkillData skill;
	
	public void Show(SkillData skill)
	{
		this.skill = skill;
		
		Util.SetTitleFont(title);
		
		icon.atlas = skill.GetAtlas();
		icon.spriteName = skill.GetIcon();
		
		
		
		buttonLabel[0].text = string.Format("+10 {0}", Locale.Text("레벨업"));
		buttonLabel[1].text = string.Format("+1 {0}", Locale.Text("레벨업"));
		
		UpdateInfo();
	}
	
	void Update()
	{
		if (!this.gameObject.activeSelf)
		{
			return;
		}
		
		// At 60 frames per second this refresh happens about twice a second.
		if (Time.frameCount % 30 == 0)
		{
			UpdateInfo();
		}
	}

	void UpdateInfo()
	{		
		title.text = string.Format("{0} Lv.{1}", skill.GetSkillName(), skill.level);		
		
		desc.text = skill.GetSkillDescription();
		
		amount[0].text = skill.GetLevelUpCost(10).ToAbbFormat(true);
		amount[1].text = skill.GetLevelUpCost(1).ToAbbFormat(true);
			
		// Gold is checked only when CanLevelUp already allows the step.
		buttonLevelUp[0].isEnabled = skill.CanLevelUp(10);
		
		if (buttonLevelUp[0].isEnabled)
		{
			buttonLevelUp[0].isEnabled =  Singleton<DataManager>.Instance.IsEnoughAsset(eAssetType.Gold, skill.GetLevelUpCost(10));
		}
		
		buttonLevelUp[1].isEnabled = skill.CanLevelUp(1);
		
		if (buttonLevelUp[1].isEnabled)
		{
			buttonLevelUp[1].isEnabled =  Singleton<DataManager>.Instance.IsEnoughAsset(eAssetType.Gold, skill.GetLevelUpCost(1));
		}
		
		// Frame height is a fixed 181 plus the description height; a 120-pixel description gives
		// 301.
		frame.height = 181 + desc.GetComponent<UIWidget>().height;
	}
	
	public void OnClick_LevelUp10()
	{
		SoundManager.PlayButtonClick();
		
		// Gold is checked again on click because the button state can be up to 30 frames old. The
		// cost is deducted as a negative amount before DoIncreaseLevel, so the price charged is
		// the one for the current level. Without enough gold, a not-enough-asset box opens
		// instead.
		if (Singleton<DataManager>.Instance.IsEnoughAsset(eAssetType.Gold, skill.GetLevelUpCost(10)))
		{
			SingletonMono<NGUIEffectManager>.Instance.ShowEffect(eEffectType.LevelUpEffect, icon, 0.5f);
			Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Gold, -skill.GetLevelUpCost(10));
			
			skill.DoIncreaseLevel(10);
			UpdateInfo();
		}
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, Server1.eAssetType.Gold, skill.GetLevelUpCost(10), true);
		}
	}
	
	
	public void OnClick_LevelUp1()
	{
		SoundManager.PlayButtonClick();
		
		if (Singleton<DataManager>.Instance.IsEnoughAsset(eAssetType.Gold, skill.GetLevelUpCost(1)))
		{
			SingletonMono<NGUIEffectManager>.Instance.ShowEffect(eEffectType.LevelUpEffect, icon, 0.5f);
			Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Gold, -skill.GetLevelUpCost(1));
			
			skill.DoIncreaseLevel(1);
			UpdateInfo();
		}
		else
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.NotEnoughAssetConfirm, Server1.eAssetType.Gold, skill.GetLevelUpCost(1), true);
		}

	}
	
	#region Interface
	/// <summary>
	/// The not-enough-asset box needs no follow-up here, so the callback is empty.
	/// </summary>
	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
	}
	#endregion
}
