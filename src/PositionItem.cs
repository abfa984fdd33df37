/*
 * Drives one team-formation slot: it shows a hero portrait with its reinforce and level labels,
 * blinks its border while it waits to take a hero, and writes its position back to the hero. Init
 * sets the slot's fixed position and empties it. StartActiveEffect and StopActiveEffect switch the
 * blink that Update animates. A click on a blinking slot moves the hero selected in
 * TeamManagementHeroList into it, and a click on any other slot clears it. Both kinds of click
 * then refresh the list frames and the team battle power.
 */
using UnityEngine;

public class PositionItem : MonoBehaviour
{
    public UISprite activeBorder;
    public UISprite icon;
    public UILabel reinforce;
    public UILabel level;
    //점멸용 커브
    public AnimationCurve curve;
    private UserCharacterInfo hero;
    private bool startActiveEffect = false;
    //점멸시간 계산용 시간합
    private float sumTime = 0f;
    //1클릭시 점멸 시간
    private float playTime = 0.5f;

    /// <summary>
    /// Fixed by Init; Apply copies it into the hero's allPosition.
    /// </summary>
    private Server1.eUnitPosition position;

    //아군배치에서 터치중일때
    private bool inverse;
    //주인공이 아군배치하는 쿼스트인지
    bool checkForAllocateHero = false;

    /// <summary>
    /// Also clears the quest-arrow flag, so an arrow request made before a re-Init no longer
    /// matters.
    /// </summary>
    public void Init(Server1.eUnitPosition position)
    {
        checkForAllocateHero = false;
        this.position = position;
        SetHero(null);
    }

    /// <summary>
    /// Null clears the portrait and both labels; a reinforce level of 0 or less shows no "+n" text.
    /// </summary>
    public void SetHero(UserCharacterInfo hero)
    {
        this.hero = hero;
        if (hero == null)
        {
            icon.spriteName = string.Empty;
            reinforce.text = string.Empty;
            level.text = string.Empty;
        }
        else
        {
            icon.spriteName = hero.GetPortrait();
            if (hero.reinforceLevel > 0)
            {
                reinforce.text = string.Format("+{0}", hero.reinforceLevel);
            }
            else
            {
                reinforce.text = string.Empty;
            }
            level.text = string.Format("Lv.{0}", hero.level);
        }
    }

    /// <summary>
    /// Runs only while the blink is on, and ping-pongs the border alpha along the curve. With
    /// playTime 0.5 and frames of 0.2 s, sumTime goes 0.2, 0.4, then clamps to 0.5, so the curve is
    /// read at 0.4, 0.8 and 1.0. On the next frame the else branch resets the time and flips the
    /// direction, and that frame leaves the alpha as it was.
    /// </summary>
    void Update()
    {
        if (startActiveEffect == false)
        {
            return;
        }
        if (sumTime < playTime)
        {
            //점멸시간동안
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, playTime);
            float t = 0f;

            if (inverse == false)
            {
                //점멸시간이 지나기 전까지 계속 커브를 반환
                t = curve.Evaluate(sumTime / playTime);
            }
            else
            {
                //점멸시간이 지나기 전까지 계속 역커브를 반환
                t = curve.Evaluate(1f - sumTime / playTime);
            }

            //알파값으로 사용
            Color color = activeBorder.color;
            color.a = t;
            activeBorder.color = color;
        }
        else
        {
            //점멸시간이 지나면 시간을 다시 리셋하고 커브 바꿈
            sumTime = 0f;
            inverse = !inverse;
        }
    }


    /// <summary>
    /// Restarts from the forward curve at time zero, whatever state an earlier blink stopped in.
    /// </summary>
    public void StartActiveEffect()
    {
        sumTime = 0f;
        activeBorder.gameObject.SetActive(true);
        startActiveEffect = true;
        inverse = false;
    }

    /// <summary>
    /// Leaves sumTime and inverse as they are; StartActiveEffect resets them.
    /// </summary>
    public void StopActiveEffect()
    {
        this.startActiveEffect = false;
        activeBorder.gameObject.SetActive(false);
    }
    //점멸한 아아템이 선택되어 있는 동안 다른 아이템을 클릭했을때
    //연출해제
    public void OnClick_Item()
    {
        SoundManager.PlayButtonClick();

        // A blinking slot is the target for the hero picked in the list. The selected hero is read
        // before the list is told to unselect, then passed to Position.SetEmptyPosition, and only
        // after that assigned to this slot.
        if (this.startActiveEffect)
        {
            SingletonMono_Destroyable<Position>.Instance.StopActiveEffect();

            UserCharacterInfo currentSelectedHeroInfo = SingletonMono_Destroyable<TeamManagementHeroList>.Instance.GetSelectedHero();

            SingletonMono_Destroyable<TeamManagementHeroList>.Instance.SetUnSelect();
            SingletonMono_Destroyable<Position>.Instance.SetEmptyPosition(currentSelectedHeroInfo);
            SetHero(currentSelectedHeroInfo);

            // The flag is set only by this slot's ShowQuestArrow during the HeroFormation mission.
            if (this.checkForAllocateHero == true)
            {
                SingletonMono_Destroyable<Position>.Instance.teamUI.ShowQuestArrow();
            }
        }
        else
        {
            // 캐릭터 제거한다.
            SetHero(null);
            StopActiveEffect();
        }

        SingletonMono_Destroyable<TeamManagementHeroList>.Instance.UpdateActiveFrame();
        SingletonMono_Destroyable<Position>.Instance.teamUI.UpdateBattlePower();
    }

    /// <summary>
    /// An empty slot changes nothing.
    /// </summary>
    public void Apply()
    {
        if (hero == null)
        {
            return;
        }
        hero.allPosition = position;
    }

    public Server1.eUnitPosition GetPosition()
    {
        return this.position;
    }

    public UserCharacterInfo GetHero()
    {
        return this.hero;
    }


    public bool IsEmpty()
    {
        if (hero == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points the arrow at this slot's icon and marks the slot, so that placing a hero here can
    /// move the arrow on.
    /// </summary>
    public void ShowQuestArrow()
    {
        if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.HeroFormation)
        {
            SingletonMono_Destroyable<SelectArrow>.Instance.DoShow(this.icon.gameObject, 300);
            this.checkForAllocateHero = true;
        }
    }
}
