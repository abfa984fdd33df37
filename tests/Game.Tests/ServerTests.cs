/*
 * Checks that a player's progress survives a restart. The first Play clears stages, adds gold and
 * waits for its save. The second Play, with the same device name on the same server, must load the
 * same stage and gold. Each Play deletes its local files on dispose, so these values have to come
 * back from the server.
 */
using Server1;
using Xunit;

public class ServerTests
{
	[Fact]
	public void StartedAgainAsTheSamePlayerTheStageAndAssetsAreBack()
	{
		GameServer server = Play.NewServer();
		long gold;
		int cleared;
		using (Play p = new Play("returning", server))
		{
			p.StartGame();
			UserData user = DataManager.Instance.userData;
			p.RunUntil(() => user.GetClearedMaxStageLevel() >= 2, 50);
			DataManager.Instance.UpdateAsset(eAssetType.Gold, 700);
			gold = DataManager.Instance.GetAssetAmount(eAssetType.Gold);
			cleared = user.GetClearedMaxStageLevel();
			DataManager.Instance.ForceSaveData();
			p.RunUntil(() => user.IsFinishedSave(), 10);
		}
		using (Play p = new Play("returning", server))
		{
			p.StartGame();
			Assert.Equal(cleared, DataManager.Instance.userData.GetClearedMaxStageLevel());
			Assert.Equal(gold, DataManager.Instance.GetAssetAmount(eAssetType.Gold));
		}
		server.Stop();
	}
}
