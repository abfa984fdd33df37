/*
 * One achievement row. Init copies in the icon, title and reward, then UpdateInfo refreshes the
 * count, progress bar and claim button. Claiming grants the reward, advances the achievement and
 * refreshes the row.
 */
using UnityEngine;

public class ArchivementItem : MonoBehaviour 
{
	public UISprite icon;
	public UILabel title;
	public UILabel count;
	public UISprite progress;
	public UISprite rewardIcon;
	public UILabel rewardLabel;
	public UILabel buttonLabel;
	public UIButton buttonGet;

	ArchivementInfo archivement;
	/// <summary>
	/// Reward type and amount, kept for the reward tooltip.
	/// </summary>
	Server1.AssetInfoClass asset = new Server1.AssetInfoClass ();

	public void Init(ArchivementInfo archivement)
	{
		this.archivement = archivement;

		this.icon.atlas = archivement.GetAtlas ();
		this.icon.spriteName = archivement.GetIcon ();
		this.title.text = archivement.GetTitle ();
		this.rewardIcon.atlas = Util.GetAssetAtlas (archivement.GetRewardAsset ());
		this.rewardIcon.spriteName = Util.GetAssetSprite (archivement.GetRewardAsset ());
		this.rewardLabel.text = archivement.GetRewardAmount ().ToNumberFormat ();
		this.buttonLabel.text = Locale.Text ("받기");
		this.asset.assetType = archivement.GetRewardAsset ();
		this.asset.amount = archivement.GetRewardAmount ();

		UpdateInfo ();
	}

	public void UpdateInfo()
	{
		// The count reads current over maximum, for example 3/10. The claim button is enabled only
		// when CanReward returns true.
		this.count.text = string.Format ("{0}/{1}", archivement.GetCurrentCount (), archivement.GetMaxCount ());
		this.progress.fillAmount = archivement.GetProgress ();
		this.buttonGet.isEnabled = archivement.CanReward ();
	}

	public void OnClick_GetReward()
	{
		SoundManager.PlayButtonClick();
		// The reward is granted before DoLevelUp, so its type and amount are read before the
		// achievement advances.
		Singleton<DataManager>.Instance.UpdateAsset (this.archivement.GetRewardAsset (), this.archivement.GetRewardAmount());
		SingletonMono_Destroyable<Toast>.Instance.Show (eToastType.CenterMessage, Locale.Text("업적 보상을 받았습니다."));
		this.archivement.DoLevelUp ();
		UpdateInfo ();
	}

	public void OnClick_RewardInfo()
	{
		SoundManager.PlayButtonClick();
		SingletonMono_Destroyable<ToolTip>.Instance.Show (asset, rewardIcon, ePosDirection.Auto);
	}
}
