using Server1;
using Xunit;

public class ServerTests
{
	[Fact]
	public void StartedAgainAsTheSamePlayerTheStageAndAssetsAreBack()
	{
		using Play p = new Play("returning");
		p.StartGame();
		UserData user = DataManager.Instance.userData;
		p.RunUntil(() => user.GetClearedMaxStageLevel() >= 2, 50);
		DataManager.Instance.UpdateAsset(eAssetType.Gold, 700);
		long gold = DataManager.Instance.GetAssetAmount(eAssetType.Gold);
		int cleared = user.GetClearedMaxStageLevel();
		DataManager.Instance.ForceSaveData();
		p.RunUntil(() => user.IsFinishedSave(), 10);

		p.Restart();
		p.StartGame();
		Assert.NotSame(user, DataManager.Instance.userData);
		Assert.Equal(cleared, DataManager.Instance.userData.GetClearedMaxStageLevel());
		Assert.Equal(gold, DataManager.Instance.GetAssetAmount(eAssetType.Gold));
	}
}
