using System.Reflection;
using Server1;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	static UserData User => DataManager.Instance.userData;
	static eMessageBoxType Box => SingletonMono_Destroyable<MessageBoxManager>.Instance.GetCurrentMessageBoxType();

	/// <summary>Opens the store on the tab (Free 1 … Cash 5) and returns the row whose title holds the text.</summary>
	static string Row(Play p, int tab, string title)
	{
		p.Do("tap StoreUI.OnClick_Tab" + tab);
		p.Host.Run(0.5f);
		for (int n = 0; ; n++)
			if (p.Get<StoreItem>(n).title.text.Contains(title)) return "StoreItem#" + n;
	}

	[Fact]
	public void FreeCoinGivesGoldAndCoolsDownThenGoldBuysSilver()
	{
		using Play p = new Play();
		p.StartGame();
		p.Do("tap MainMenu.OnClick_Store");
		string coin = Row(p, 1, "골드 100");
		long gold = User.GetAssetAmount(eAssetType.Gold);
		p.Do("tap " + coin + ".OnClick_Purchase");
		p.Host.Run(1);
		Assert.Equal(gold + 100, User.GetAssetAmount(eAssetType.Gold));
		Assert.False(((StoreItem)GameHost.Find(coin)).button.isEnabled);

		DataManager.Instance.UpdateAsset(eAssetType.Gold, 1000);
		gold = User.GetAssetAmount(eAssetType.Gold);
		long silver = User.GetAssetAmount(eAssetType.Silver);
		p.Do("tap " + Row(p, 2, "1,000") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		Assert.Equal(gold - 10, User.GetAssetAmount(eAssetType.Gold));
		Assert.Equal(silver + 1000, User.GetAssetAmount(eAssetType.Silver));
		Assert.Contains("구입했습니다", p.Get<Toast>().normalLabel.text);

		p.Do("tap " + Row(p, 2, "10,000,000") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		Assert.Equal(eMessageBoxType.NotEnoughAssetConfirm, Box);
		Assert.Equal(gold - 10, User.GetAssetAmount(eAssetType.Gold));
	}

	[Fact]
	public void JewelRandomBoxSendsItsItemByMail()
	{
		using Play p = new Play();
		p.StartGame();
		DataManager.Instance.UpdateAsset(eAssetType.Jewel, 2000);
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		int mails = User.GetMailList().Count;
		p.Do("tap MainMenu.OnClick_Store");
		p.Do("tap " + Row(p, 4, "룬 A~S") + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		p.Host.Run(1);
		Assert.True(jewel > User.GetAssetAmount(eAssetType.Jewel));
		p.Do("tap RandomBoxOpen.OnClick_Get");
		Assert.Equal(mails + 1, User.GetMailList().Count);
	}

	[Fact]
	public void CashPurchaseGivesNothingEvenWhenTheStorePays()
	{
		// The store controller is static: a fresh process has none, so the new IAPManager registers itself.
		typeof(IAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		using Play p = new Play();
		p.StartGame();
		long jewel = User.GetAssetAmount(eAssetType.Jewel);
		p.Do("tap MainMenu.OnClick_Store");
		string row = Row(p, 5, "보석");
		p.Do("tap " + row + ".OnClick_Purchase");
		p.Do("tap PurchaseConfirm.OnClick_Purchase");
		p.Host.Run(1);
		Assert.Equal(jewel, User.GetAssetAmount(eAssetType.Jewel));
		Assert.True(p.Get<PurchaseConfirm>().button[1].isEnabled);

		StandardPurchasingModule.TestPays = true;
		try
		{
			p.Do("tap PurchaseConfirm.OnClick_Purchase");
			p.Host.Run(3);
		}
		finally { StandardPurchasingModule.TestPays = false; }
		Assert.Equal(jewel, User.GetAssetAmount(eAssetType.Jewel));
		Assert.False(SingletonMono_Destroyable<MessageBoxManager>.Instance.IsActiveMessageBox());
	}

	[Fact]
	public void ShortOfSilverOpensTheGoldShopThatSellsIt()
	{
		using Play p = new Play();
		p.StartGame();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(null, eMessageBoxType.NotEnoughAssetConfirm, eAssetType.Silver, 1000000L, true);
		p.Host.Run(0.1f);
		p.Do("tap NotEnoughAssetConfirm.GoToStore");
		p.Host.Run(0.5f);
		Assert.Contains("실버", p.Do("show StoreUI"));
	}
}
