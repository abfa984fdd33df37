/*
 * Holds the top controls of the team management screen. Init hands this object to Position, builds
 * the hero list and shows the team battle power. Apply commits Position, restarts play from an
 * earlier stage, returns to the hero menu, completes HeroFormation when it is current, and forces
 * a save.
 */
using Google.FlatBuffers;
using Server1;
using UnityEngine;

public class TeamManagementUI : MonoBehaviour
{
	public UILabel battlePower;
	public GameObject applyFrame;
    public UILabel title;

	public void Init()
	{
		SingletonMono_Destroyable<Position>.Instance.Init(this);
		SingletonMono_Destroyable<TeamManagementHeroList>.Instance.Init();

        title.text = Locale.Text("팀 편성");
		UpdateBattlePower();
	}

	#region OnClick Delegate

	public void OnClick_Close()
	{
		SoundManager.PlayButtonClick();

		// Stops the active effect that row selection started before leaving.
		SingletonMono_Destroyable<Position>.Instance.StopActiveEffect();
		SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.Hero);
	}

	public void OnClick_Apply()
	{
		SoundManager.PlayButtonClick();

		// When Position.CanApply fails, a toast is shown and nothing else changes.
		if (!SingletonMono_Destroyable<Position>.Instance.CanApply())
		{
			SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("한 명이상 배치를 해야합니다."), string.Empty);
			return;
		}

		SingletonMono_Destroyable<Position>.Instance.Apply();
		SingletonMono_Destroyable<Toast>.Instance.Show(eToastType.NormalMessage, Locale.Text("팀 편성이 적용되었습니다."), string.Empty);

		// Below stage 50 the argument is 5; otherwise it is ceil(5 × stage / 50), so stage 50
		// gives 5, stage 51 gives 6 and stage 120 gives 12.
		if (SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() < 50)
		{
			SingletonMono_Destroyable<GameManager>.Instance.StartPrevMaxStage(5);
		}
		else
		{
			SingletonMono_Destroyable<GameManager>.Instance.StartPrevMaxStage(Mathf.CeilToInt(5 * SingletonMono_Destroyable<GameManager>.Instance.GetCurrentStage() / 50f));
		}

		SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.Hero, true);
		if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
		{
			SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
			SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission();
		}

		SingletonMono_Destroyable<HeroUI>.Instance.ResetSelectHero();
		// The save comes last, after the mission and selection updates.
		Singleton<DataManager>.Instance.ForceSaveData();
	}

	public void UpdateBattlePower()
	{
		battlePower.text = string.Format("* {0}: {1}", Locale.Text("팀 전투력"), SingletonMono_Destroyable<Position>.Instance.GetBattlePower().ToNumberFormat());
	}

    public void ShowQuestArrow()
    {
        if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
            SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(applyFrame, 300);
    }

	#endregion OnClick Delegate
}
