/*
 * Fills one reward row: the tier label plus icon and text for asset slots 0 and 1. Both arrays and
 * the reward's asset and amount arrays need at least two entries.
 */
using UnityEngine;

public class PvPRewardItem : MonoBehaviour
{
	public UILabel ranking;
	public UISprite[] icon;
	public UILabel[] title;
	private Server1.PvPRewardAsset reward;
	
	public void Init(Server1.PvPRewardAsset reward)
	{
		this.reward = reward;
		ranking.text = Util.GetPvPRewardTierString(reward.tier);

		for (int i = 0; i < 2; ++i)
		{
			icon[i].atlas = Util.GetAssetAtlas(reward.asset[i]);
			icon[i].spriteName = Util.GetAssetSprite(reward.asset[i]);
			title[i].text = string.Format("{0} {1}{2}", Util.GetAssetString(reward.asset[i]),
				reward.amount[i], Util.GetAssetAmountString(reward.asset[i]));
		}
	}
}
