/// <summary>
/// Holds one PvPInfo and one PvPRewardInfo, both created on construction.
/// </summary>
public class CommonData
{
	public PvPInfo pvpInfo;
	public PvPRewardInfo pvpRewardInfo;
	public CommonData()
	{
		pvpInfo = new PvPInfo();
		pvpRewardInfo = new PvPRewardInfo();
	}
}
