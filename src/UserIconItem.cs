/*
 * A selectable portrait cell in a portrait picker. Init, called from either a SettingUserInfo or a
 * SettingUserIcon, stores that parent and the index, loads the portrait sprite, and turns the
 * select frame on if the index equals the saved portraitIndex.
 */
using UnityEngine;

public class UserIconItem : MonoBehaviour {
	public UISprite icon;
	public GameObject selectFrame;

	SettingUserInfo settingUserInfo;
    SettingUserIcon settingUserIcon;
	int index;
	public void Init(SettingUserInfo settingUserInfo, int index)
	{
		this.settingUserInfo = settingUserInfo;
		this.index = index;
		icon.spriteName = Util.GetPortrait(index);
		if(Singleton<DataManager>.Instance.userData.userSaveData.portraitIndex == index)
			SetSelect(true);
		else
			SetSelect(false);
	}

    public void Init(SettingUserIcon settingUserIcon, int index)
    {
        this.settingUserIcon = settingUserIcon;
        this.index = index;
        icon.spriteName = Util.GetPortrait(index);
        if (Singleton<DataManager>.Instance.userData.userSaveData.portraitIndex == index)
            SetSelect(true);
        else
            SetSelect(false);
    }

    public void SetSelect(bool select)
	{
		selectFrame.SetActive(select);
	}

	public int GetIndex()
	{
		return index;
	}

	public bool IsSelected()
	{
		return selectFrame.activeSelf;
	}

	public void OnClick_Select()
	{
		SoundManager.PlayButtonClick();
        // Unity's bool conversion is false when settingUserInfo was never set, so the click goes
        // to whichever parent Init received.
        if (settingUserInfo)
        {
            settingUserInfo.SetSelectIcon(this);
        }
        else
        {
            settingUserIcon.SetSelectIcon(this);
        }
	}
}
