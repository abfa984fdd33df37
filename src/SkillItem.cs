/*
 * A skill icon that opens a window tooltip with the skill's name and tooltip description; Init
 * must run before a click.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour
{
	public UISprite icon;
	
	private SkillData skill;
	
	public void Init(SkillData skill)
	{
		this.skill = skill;
		
		icon.atlas = skill.GetAtlas();
		icon.spriteName = skill.GetIcon();
	}
	
	public void OnClick_Item()
	{
		SoundManager.PlayButtonClick();
		
		SingletonMono_Destroyable<ToolTip>.Instance.ShowWindowToolTip(icon.gameObject, skill.GetSkillName(), skill.GetToolTipSkillDescription());
	}

}
