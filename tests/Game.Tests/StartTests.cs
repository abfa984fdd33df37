/*
 * Walks one fresh game from the start scene into the first stage. It checks the loading bar, the
 * touch area, the back key opening and closing a popup, and that both teams have living units. It
 * repeats StartGame's steps by hand so that each one can be checked.
 */
using Server1;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsThroughBridgeIntoTheFirstStage()
	{
		using Play p = new Play();
		p.Host.Run(5);
		Assert.Contains("progressPercentage: 100%", p.Do("show StartManager"));
		Assert.True(p.Get<StartManager>().touchBox.enabled);

		p.Do("key Escape");
		Assert.True(SystemPopupManager.isShow);
		p.Do("key Escape");
		Assert.False(SystemPopupManager.isShow);

		p.Do("tap StartManager.OnClick_Start");
		p.RunUntil(() => GameManager.inited, 60);
		p.Host.Run(1);
		Assert.Contains("stage: STAGE 1", p.Do("show GameManager"));
		Assert.Contains("loadingProgressPercentage: 100%", p.Do("show GameManager"));
		Assert.False(p.Get<GameManager>().start.activeInHierarchy);
		Assert.True(UnitManager.Instance.GetAliveUnitCount(eUnitTeam.Ally) > 0);
		Assert.True(UnitManager.Instance.GetAliveUnitCount(eUnitTeam.Enemy) > 0);
	}
}
