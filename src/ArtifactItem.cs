/*
 * One artifact slot. It is either empty, showing a plus button, or holds a UserArtifactInfo with
 * its level, description and level-up cost. Clicking the icon opens the owned-artifact list; an OK
 * result comes back through OnResult and is placed with SetItem. A filled slot marks its artifact
 * as allocated, and replacing or emptying the slot clears that mark. Level-up consumes the
 * required items from the inventory or, when the player has too few, opens a not-enough-items box.
 */
using UnityEngine;

public class ArtifactItem : MonoBehaviour, iMessageBox
{
	public UISprite icon;
	public UILabel title;
	public UILabel content;
	public UILabel amount;
	public UILabel levelUpLabel;
	public UISprite itemForUpgrade;
	public GameObject plusObject;
	public GameObject minusObject;
	public GameObject contentObject;
	public GameObject buttonObject;
	public UILabel info;
	public UIButton levelUpButton;

	UserArtifactInfo artifact;

	public void Init()
	{
		this.info.text = Locale.Text ("유물 아이템을 배치해주세요.");
		SetEmpty ();
	}

	public void SetItem(UserArtifactInfo artifact)
	{
		// The previous artifact is released before the new one is taken, so after a swap only the
		// new artifact is allocated.
		if(this.artifact != null)
		{
			this.artifact.SetAllocated (false);
		}
		
		this.artifact = artifact;
		this.artifact.SetAllocated (true);
		this.plusObject.SetActive (false);
		this.minusObject.SetActive (true);
		this.contentObject.SetActive (true);
		this.buttonObject.SetActive (true);

		this.icon.atlas = artifact.GetAtlas ();
		this.icon.spriteName = artifact.GetIcon ();
		this.itemForUpgrade.atlas = artifact.GetItemAtlasForUpgrade ();
		this.itemForUpgrade.spriteName = artifact.GetItemIconForUpgrade ();

		UpdateInfo ();
	}

	public void SetEmpty()
	{
		// Only resets the slot; releasing the allocation is left to the callers.
		this.artifact = null;
		this.plusObject.SetActive (true);
		this.minusObject.SetActive (false);
		this.contentObject.SetActive (false);
		this.buttonObject.SetActive (false);
	}

	public bool IsEmpty()
	{
		return this.artifact == null;
	}

	void UpdateInfo()
	{
		this.title.text = string.Format ("{0} Lv.{1}", artifact.GetName(), artifact.level);
		this.content.text = artifact.GetDescript ();
		this.amount.text = string.Format ("x{0}", artifact.GetAmountForLevelUp ().ToAbbFormat (true));
		this.levelUpLabel.text = string.Format ("+1 {0}", Locale.Text ("레벨업"));
		// The button is enabled only when CanLevelUp returns true.
		this.levelUpButton.isEnabled = artifact.CanLevelUp ();
	}

	public void OnClick_Button()
	{
		SoundManager.PlayButtonClick ();

		// The cost is read before IncreaseLevel, so the items consumed are those for the current
		// level. The labels are then refreshed with the next level's cost.
		if (SingletonMono_Destroyable<InventoryManager>.Instance.IsEnoughItem (artifact.GetItemForUpgrade (), artifact.GetAmountForLevelUp ())) 
		{
			SingletonMono_Destroyable<InventoryManager>.Instance.ConsumeItem (artifact.GetItemForUpgrade (), artifact.GetAmountForLevelUp ());
			artifact.IncreaseLevel ();
			UpdateInfo ();
		}
		else 
		{
			SingletonMono_Destroyable<MessageBoxManager>.Instance.Show (this, eMessageBoxType.NotEnoughItemConfirm, artifact.GetItemForUpgrade (), artifact.GetAmountForLevelUp ());
		}
	}

	public void OnClick_Info()
	{
		if (IsEmpty ()) 
		{
			return;
		}

		SoundManager.PlayButtonClick ();
	}

	public void OnClick_Icon()
	{
		SoundManager.PlayButtonClick ();
		SingletonMono_Destroyable<MessageBoxManager>.Instance.Show (this, eMessageBoxType.MyArtifactList);
	}

	public void OnClick_Empty()
	{
		SoundManager.PlayButtonClick ();
		this.artifact.SetAllocated (false);
		SetEmpty ();
	}

	public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
	{
		// Only an OK from the artifact list places an item. The chosen artifact is read from the
		// MyArtifactList component on the returned object.
		if (messageBoxType == eMessageBoxType.MyArtifactList && result == eMessageBoxResult.OK) 
		{
			MyArtifactList list = go.GetComponent<MyArtifactList> ();

			UserArtifactInfo selectedArtifact = list.GetSelectedArtifactItem ();
			SetItem (selectedArtifact);
		}
	}
}
