/*
 * Exercises the profile and settings boxes: the profiles of the own player and of another player,
 * nickname and portrait changes, the first-nickname checks before PvP, and each settings option.
 * Most tests open the settings box through Settings(). The profile test shares one server between
 * two Plays so that the second player can open the first player's saved profile. Results are read
 * from the game objects, from the stored PlayerPrefs and from the centre label that the Toast
 * helper reads.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Server1;
using UnityEngine;
using Xunit;

// Profile, nickname and portrait, and the settings boxes (J40-J50).
public class SettingsTests
{
	/// <summary>
	/// Reads the centre toast text. One test clears it first so that a repeated message can be seen
	/// as new.
	/// </summary>
	static string Toast(Play p) => p.Get<Toast>().centerLabel.text;

	static Play Settings()
	{
		Play p = new Play();
		p.StartGame();
		p.Do("tap UIManager.OnClick_Setting");
		return p;
	}

	[Fact]
	public void ProfileShowsOwnAndAnotherPlayer()
	{
		GameServer server = Play.NewServer();
		try
		{
			// The other player's nickname and portrait are saved to the server before the tester
			// starts, so the ranking can show them.
			using (Play other = new Play("other", server))
			{
				other.StartGame();
				DataManager.Instance.userData.userSaveData.nickName = "Rival";
				DataManager.Instance.userData.userSaveData.portraitIndex = 7;
				DataManager.Instance.ForceSaveData();
				other.RunUntil(() => DataManager.Instance.userData.IsFinishedSave(), 10);
			}
			using Play p = new Play("tester", server);
			p.StartGame();
			p.Do("tap UIManager.OnClick_UserInfo");
			p.Host.Run(0.5f);
			Assert.Contains("userTeamBattlePower: 팀 전투력:", p.Do("show ShowUserInfo"));
			// Profile grid 1 holds four entries, both on the own profile and on Rival's.
			Assert.Equal(4, p.Get<ShowUserInfo>().grid[1].transform.childCount);
			// The portrait change control shows on the own profile, and the later false check
			// shows it is hidden on Rival's.
			Assert.True(p.Get<ShowUserInfo>().portraitChange.activeSelf);
			Assert.True(p.Get<ShowUserInfo>().emptyRuneInfo.gameObject.activeSelf);
			p.Do("tap MessageBoxManager.OnClick_Close");

			p.Do("tap UIManager.OnClick_ShowRanking");
			p.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(RankingItem)).Length > 0, 5);
			p.Do("tap RankingItem.OnClick_Item");
			p.RunUntil(() => p.Do("show ShowUserInfo").Contains("userNickname: Rival"), 5);
			// Portrait index 7 is shown as sprite m_07.
			Assert.Equal("m_07", p.Get<ShowUserInfo>().userPortrait.spriteName);
			Assert.Equal(4, p.Get<ShowUserInfo>().grid[1].transform.childCount);
			Assert.Contains("currentPvPInfo1/rating: 1000", p.Do("show ShowUserInfo"));
			Assert.False(p.Get<ShowUserInfo>().portraitChange.activeSelf);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void NicknameAndPortraitChange()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap UIManager.OnClick_UserInfo");
		p.Do("tap ShowUserInfo.OnClick_UserNicknameChange");
		p.Do("tap UIInput.set_value Ab cd");
		p.Do("tap SettingNickname.OnClick_Ok");
		// A name with a space is refused with a toast, and the box shows it with the space
		// removed. Nothing is saved until OK is tapped again.
		Assert.Equal("공백은 포함될 수 없습니다.", Toast(p));
		Assert.Contains("nickname: Abcd", p.Do("show SettingNickname"));
		Assert.Equal("", DataManager.Instance.userData.userSaveData.nickName);
		p.Do("tap SettingNickname.OnClick_Ok");
		Assert.Equal("Abcd", DataManager.Instance.userData.userSaveData.nickName);
		Assert.Contains("userNickname: Abcd", p.Do("show ShowUserInfo"));

		p.Do("tap ShowUserInfo.OnClick_UserPortraitChange");
		p.Host.Run(0.5f);
		// Icon item 6 gives portrait index 7, just as the next test pairs item 2 with index 3.
		p.Do("tap UserIconItem#6.OnClick_Select");
		p.Do("tap SettingUserIcon.OnClick_Ok");
		Assert.Equal(7, (int)DataManager.Instance.userData.userSaveData.portraitIndex);
		Assert.Equal("m_07", p.Get<ShowUserInfo>().userPortrait.spriteName);
	}

	[Fact]
	public void FirstNicknameIsCheckedBeforePvP()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_PvP");
		p.Do("tap PvPUI.OnClick_Tab2");
		p.Do("tap PvPItem.OnClick_SearchPvP");
		p.Host.Run(0.5f);
		// Each bad name leaves the nickname unset: one with a special character, an empty one,
		// three letters and thirteen letters.
		foreach ((string name, string toast) in new[] { ("Ab#cd", "특수 문자는 입력할 수 없습니다."), ("", "닉네임이 너무 짧습니다."),
			("Abc", "닉네임이 너무 짧습니다."), ("Abcdefghijklm", "닉네임이 너무 깁니다.") })
		{
			p.Do("tap UIInput.set_value " + name);
			p.Do("tap SettingUserInfo.OnClick_Ok");
			Assert.Equal(toast, Toast(p));
			Assert.False(DataManager.Instance.userData.IsSettingNickname());
		}
		p.Do("tap UserIconItem#2.OnClick_Select");
		// This two-character Korean name is accepted although three Latin letters were refused as
		// too short.
		p.Do("tap UIInput.set_value 용사");
		p.Do("tap SettingUserInfo.OnClick_Ok");
		Assert.True(DataManager.Instance.userData.IsSettingNickname());
		Assert.Equal("용사", DataManager.Instance.userData.userSaveData.nickName);
		Assert.Equal(3, (int)DataManager.Instance.userData.userSaveData.portraitIndex);
		Assert.Equal("PvP 참여가 가능합니다.", p.Get<Toast>().normalLabel.text);
	}

	[Fact]
	public void NoticeOpensTheWebView()
	{
		using Play p = Settings();
		// Notice stays disabled until the game language is set to Korean, and reopening the box
		// picks up that change.
		Assert.False(p.Get<Setting>().notice.isEnabled);
		p.Do("tap MessageBoxManager.OnClick_Close");
		GameOption.SetOptionValue(eOptionType.GameLanguage, (int)Stores.eOptionProperty.KO);
		p.Do("tap UIManager.OnClick_Setting");
		Assert.True(p.Get<Setting>().notice.isEnabled);
		p.Do("tap Setting.OnClick_Notice");
		// The web view appears only after game time runs, not on the tap itself.
		Assert.Null(UnityEngine.Object.FindObjectOfType<WebView>());
		p.Host.Run(0.5f);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<WebView>());
	}

	[Fact]
	public void PerformanceSetsTheFrameRate()
	{
		using Play p = Settings();
		p.Do("tap Setting.OnClick_Performance");
		Assert.Contains("optionButton2/label: 높음", p.Do("show SettingPerformance"));
		// The first option is applied: the stored pref becomes 0, the frame rate 20, and the box
		// closes after Apply.
		p.Get<SettingPerformance>().option.optionButton[0].OnClick_Item();
		p.Do("tap SettingPerformance.OnClick_Apply");
		Assert.Equal(0, PlayerPrefs.GetInt("GamePerformance"));
		Assert.Equal(20, Application.targetFrameRate);
		Assert.False(MessageBoxManager.Instance.GetCurrentMessageBoxType() == eMessageBoxType.SettingPerformance);
	}

	[Fact]
	public void SoundOffKeepsTheMusicSilent()
	{
		using Play p = Settings();
		p.Do("tap Setting.OnClick_Sound");
		SettingSound sound = p.Get<SettingSound>();
		// Option 2 is the music switch and option 3 its volume slider; after a second the new
		// volume reaches the playing music.
		sound.option[2].optionButton[1].OnClick_Item();
		sound.option[3].slider.value = 0.4f;
		p.Do("tap SettingSound.OnClick_Apply");
		p.Host.Run(1);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("BackgroundSoundVolume"));
		Assert.Equal(0.4f, SoundManager.Instance.bgm.volume);

		p.Do("tap Setting.OnClick_Sound");
		// Turning the music off stores the switch as 0 and holds the music volume at 0.
		p.Get<SettingSound>().option[2].optionButton[0].OnClick_Item();
		p.Do("tap SettingSound.OnClick_Apply");
		p.Host.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSoundOnOff"));
		Assert.Equal(0f, SoundManager.Instance.bgm.volume);
	}

	[Fact]
	public void PushOptionIsKept()
	{
		using Play p = Settings();
		// The push button is disabled, yet the tap still opens its box; Apply stores the choice
		// and leaves that box open.
		Assert.False(p.Get<Setting>().push.isEnabled);
		p.Do("tap Setting.OnClick_Push");
		p.Get<SettingPush>().option[0].optionButton[1].OnClick_Item();
		p.Do("tap SettingPush.OnClick_Apply");
		Assert.Equal(1, PlayerPrefs.GetInt("PushArlamOnOff"));
		Assert.Equal(eMessageBoxType.SettingPush, MessageBoxManager.Instance.GetCurrentMessageBoxType());
	}

	[Fact]
	public void ContactIsSent()
	{
		using Play p = Settings();
		p.Do("tap Setting.OnClick_Contact");
		p.Do("tap SettingContact.OnClick_Send");
		Assert.Equal("이메일 주소를 입력해주세요.", Toast(p));
		p.Do("tap UIInput#0.set_value player.example.com");
		// Clearing the label shows that the second attempt, with an address that has no at sign,
		// raises the toast again.
		p.Get<Toast>().centerLabel.text = "";
		p.Do("tap SettingContact.OnClick_Send");
		Assert.Equal("이메일 주소를 입력해주세요.", Toast(p));
		p.Do("tap UIInput#0.set_value player@example.com");
		p.Do("tap SettingContact.OnClick_Send");
		Assert.Equal("문의 내용을 작성해주세요.", Toast(p));
		p.Do("tap UIInput#1.set_value The game is fun");
		p.Do("tap SettingContact.OnClick_Send");
		// Once both fields are filled the message is sent; the box returns to Settings and the
		// address is kept in prefs.
		p.RunUntil(() => Toast(p) == "문의가 발송되었습니다.", 5);
		Assert.Equal(eMessageBoxType.Setting, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		Assert.Equal("player@example.com", PlayerPrefs.GetString("EMail"));
	}

	[Fact]
	public void ReviewOpensTheStorePage()
	{
		using Play p = Settings();
		// Console output is captured to read the URL that is opened, and the finally restores the
		// console even if the tap throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { p.Do("tap Setting.OnClick_Review"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL " + Global.APP_STORE_URL, output.ToString());
	}

	[Fact]
	public void DeviceChangeNeedsGooglePlay()
	{
		using Play p = Settings();
		p.Do("tap Setting.OnClick_Account");
		Assert.Contains("optionLabel0: tester", p.Do("show SettingAccount"));
		p.Do("tap SettingAccount.OnClick_DeviceChange");
		// The device change button is disabled, and tapping it anyway opens an account list with
		// no rows.
		Assert.False(p.Get<SettingDeviceChange>().button.isEnabled);

		p.Do("tap SettingDeviceChange.OnClick_Button");
		p.Host.Run(1);
		Assert.Equal(0, p.Get<AccountList>().grid.transform.childCount);
		AccountInfoClass Account(string id) => new AccountInfoClass { userID = id, nickname = id, portrait = 2, userCharacterData = "[{\"unitID\":1,\"allPosition\":1}]" };
		// Feeds one account to the list as if the server had answered, so that a row can be
		// chosen.
		p.Get<AccountList>().OnResult(eServerAPIType.GetAccountList, eServerResult.Success, new AccountListClass { accountList = new[] { Account("tester") } });
		p.Host.Run(0.5f);
		Assert.Equal(1, p.Get<AccountItem>().grid.transform.childCount);
		p.Do("tap AccountItem.OnClick_Change");
		p.RunUntil(() => SystemPopupManager.isShow, 5);
		Assert.Contains("title: 재접속 필요", p.Do("show SystemPopup"));
		// The popup's first button asks the engine to quit.
		p.Do("tap SystemPopup.OnClick_Button1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LanguageIsKeptAndTheGameQuits()
	{
		using Play p = Settings();
		p.Do("tap Setting.OnClick_Language");
		p.Get<SettingLanguage>().option.optionButton[2].OnClick_Item();
		p.Do("tap SettingLanguage.OnClick_Apply");
		// Closing the confirm box cancels, so the stored language stays 0 until Apply is
		// confirmed.
		p.Do("tap MessageBoxManager.OnClick_Close");
		Assert.Equal(0, PlayerPrefs.GetInt("GameLanguage"));
		p.Do("tap SettingLanguage.OnClick_Apply");
		p.Do("tap MessageBoxManager.OnClick_Confirm");
		p.RunUntil(() => Engine.QuitRequested, 5);
		Assert.Equal(2, PlayerPrefs.GetInt("GameLanguage"));
	}

	[Fact]
	public void GooglePlayAchievementsAndLeaderboardShowNothing()
	{
		using Play p = Settings();
		p.Do("tap Setting.OnClick_Archivement");
		p.Do("tap Setting.OnClick_Ranking");
		// Both taps leave the settings box open and raise no system popup.
		Assert.Equal(eMessageBoxType.Setting, MessageBoxManager.Instance.GetCurrentMessageBoxType());
		Assert.False(SystemPopupManager.isShow);
	}
}
