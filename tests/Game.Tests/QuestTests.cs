using System;
using Server1;
using Xunit;
using Xunit.Abstractions;

public class QuestTests
{
	readonly ITestOutputHelper o;
	public QuestTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore()
	{
		using Play p = new Play();
		p.StartGame();
		for (int i = 0; i < 20; i++) { p.Host.Run(1); o.WriteLine(i + " " + GameManager.Instance.GetCurrentStage() + " " + DataManager.Instance.GetAssetAmount(eAssetType.Silver)); }
	}
}
