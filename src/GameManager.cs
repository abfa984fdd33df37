/*
 * Drives the battle game: a startup coroutine brings up each manager in a fixed order behind a
 * loading bar, then runs stages in a loop where a win moves one stage up after a background slide
 * and a loss drops back four stages. Each frame Update ticks the unit, bullet, UI and combat-text
 * managers unless the game is paused or stopBattle is set. PvP and dungeon fights leave this loop
 * through a fade: StartPvP or StartDungeon fades out, OnComplete runs the matching setup
 * coroutine, and the matching finish path fades out again and restores the stage background and
 * stage. The flags stopBattle and finishedBattle are shared by these coroutines and the fade
 * callback to decide what runs next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Server1;

/// <summary>
/// The seven themes follow the order of the stage backgrounds bg1 to bg7, so a background index 0
/// to 6 is cast straight to a theme in coChangeBG and the finish coroutines; the count and order
/// must stay in step with TOTAL_STAGE_BG_COUNT.
/// </summary>
public enum eBGTheme
{
    Forest1 = 0,
    Forest2,
    Desert,
    Swamp,
    Winter1,
    Winter2,
    RockArea
}

/// <summary>
/// Singleton MonoBehaviour that is also the target of fade callbacks (OnComplete) and server
/// callbacks (OnResult); fades and server calls made here pass this instance as their listener.
/// </summary>
public class GameManager : SingletonMono_Destroyable<GameManager>, iFadeInOut, iWWWResult
{
    public tk2dTextMesh stage;
    public AnimationCurve curve;
    public GameObject bg;
    public SpriteRenderer bgCurrent;
    public SpriteRenderer bgRight;
    public SpriteRenderer bgLeft;

    public GameObject battleField;

    public GameObject[] envForestList;
    public GameObject[] envDesertList;
    public GameObject[] envSwampList;
    public GameObject[] envWinterList;
    public GameObject[] envRockAreaList;

    public GameObject start;

    public UISprite loadingProgress;
    public UILabel loadingProgressPercentage;

    public UILabel status;

    FadeInOut fade;

    /// <summary>
    /// Static so other code can call IsInited; it becomes true only at the end of coInit, and until
    /// then Update does nothing and IsPause reports true.
    /// </summary>
    public static bool inited;
    /// <summary>
    /// Target frames per second for the optional frame limiter; GetFrameRate turns it into seconds
    /// per frame, so 60 gives about 0.0167.
    /// </summary>
    int fps = 60;
    int prevFps = -1;
    bool pause;
    /// <summary>
    /// Time carried between frames by the frame limiter in Update, kept between 0 and one frame
    /// length.
    /// </summary>
    float sumTimeForFrame;
    bool limitFrame;
    float prevFrameRate;
    /// <summary>
    /// Multiplier in GetDeltaTime and divisor in GetTime, so 1.5 makes battle time run 1.5 times
    /// faster and a 2 second delay last about 1.33 seconds.
    /// </summary>
    float gameSpeed = 1.5f;
    eGameType currentGameType;
    int currentStage;
    /// <summary>
    /// While true, Update skips every battle update; it also acts as a handshake, since
    /// coStartStage waits for it to clear and coChangeBG, fade-in completion and the finish
    /// coroutines clear it.
    /// </summary>
    bool stopBattle;
    /// <summary>
    /// Set when a fight ends; OnComplete uses it to choose between the start and finish paths after
    /// a fade, and coStartStage resets it.
    /// </summary>
    bool finishedBattle;
    /// <summary>
    /// Position of the background root captured in Start; slides move away from it and every
    /// background switch snaps back to it.
    /// </summary>
    Vector3 orgBGPos = Vector3.zero;

    /// <summary>
    /// Index 0 to 6 of the stage background in the centre; its sprite name is "bg" followed by the
    /// index plus one.
    /// </summary>
    int curBgIndex;
    /// <summary>
    /// Parallel arrays filled in coInit from Resources "BG": texturesNames[i] is the name of
    /// textures[i], so GetSprite finds a sprite by searching the name array.
    /// </summary>
    Sprite[] textures;
    string[] texturesNames;

    float deltaTime;

    /// <summary>
    /// Number of stage backgrounds and themes; the index wrapping in coChangeBG depends on it.
    /// </summary>
    const int TOTAL_STAGE_BG_COUNT = 7;

    eBattleResult battleResult;
    DungeonInfo dungeon;
    SearchPvPResultClass pvp;
    ePvPType pvpType;
    int dungeonLevel;

    // Used StartStage Coroutine
    IEnumerator[] ieStartBattle = new IEnumerator[3];
    // Used StartStage Coroutine End

    // Starting Game

    void Awake()
    {
        // Awake runs before Start, so the splash is shown at 0% before coInit begins reporting
        // progress.
        start.SetActive(true);

        loadingProgress.fillAmount = 0f;
        loadingProgressPercentage.text = "0%";
        status.text = "Connecting..";
    }

    void Start()
    {
        // Captured before any slide moves the background, because later code restores this exact
        // position.
        orgBGPos = bg.transform.position;
        fade = Util.GetFade();
        DoStart();
    }

    public void DoStart()
    {
        StartCoroutine(coInit());
    }

    IEnumerator coInit()
    {
        // Locale and system popups are set up first, and the loop holds all further startup until
        // the popup manager's check reports finished.
        Singleton<Locale>.Instance.Init();

        SingletonMono_Destroyable<SystemPopupManager>.Instance.Init();
        while (!SingletonMono_Destroyable<SystemPopupManager>.Instance.IsFinishCheck())
        {
            yield return null;
        }

        status.text = "Loading..";
        SingletonMono_Destroyable<SoundManager>.Instance.Init();
        PlayBGM();
        SingletonMono<MsgManager>.Instance.Init();
        SingletonMono_Destroyable<DeviceManager>.Instance.Init();
        
        DataManager.CheckPrefabVersion();
        SingletonMono<PoolingManager>.Instance.Init();
        Singleton<GPGSManager>.Instance.Init();

        // Pooling loads while this loop mirrors its progress each frame; the percentage is rounded
        // up, so a progress of 0.423 shows 43%.
        while(!SingletonMono<PoolingManager>.Instance.finishedLoading)
        {
            loadingProgress.fillAmount = SingletonMono<PoolingManager>.Instance.GetProgress();
            loadingProgressPercentage.text = string.Format("{0}%", Mathf.CeilToInt(SingletonMono<PoolingManager>.Instance.GetProgress() * 100.0f));
            yield return null;
        }

        // Item data and the UI pooling container are set up only after pooling reports
        // finishedLoading.
        Singleton<ItemData>.Instance.Init();

        SingletonMono<PoolingManager>.Instance.SetUIPoolingContainer();

        // Startup waits for the time ping to leave the Loading state; any other result ends the
        // wait, not only success.
        SingletonMono<TimeManager>.Instance.DoPing(false);
        while (SingletonMono<TimeManager>.Instance.result == eLoadingDataResult.Loading)
        {
            yield return null;
        }

        // User data is polled the same way, and the season date wait continues until its first
        // entry is non-null.
        Singleton<DataManager>.Instance.Init();

        while (Singleton<DataManager>.Instance.userData.initLoadUserDataResult == eLoadingDataResult.Loading)
            yield return null;
        // The PvP screens read the season dates while the UI is set up below.
        while (Singleton<DataManager>.Instance.commonData.pvpInfo.seasonFinishDate[0] == null)
            yield return null;

        battleField.transform.localPosition = Vector3.zero;

        currentGameType = eGameType.Stage;

        // Loads every sprite under Resources/BG once; GetSprite depends on these arrays for all
        // later background changes.
        textures = Resources.LoadAll<Sprite>("BG");
        texturesNames = new string[textures.Length];
        for (int i = 0; i < texturesNames.Length; i++)
            texturesNames[i] = textures[i].name;

        // The centre shows bg1 and the right panel bg2, matching curBgIndex 0.
        bgCurrent.sprite = GetSprite("bg1");
        bgRight.sprite = GetSprite("bg2");

        GameOption.Init();

        // Battle managers are initialised only after user data and sprites are ready.
        SingletonMono_Destroyable<UnitManager>.Instance.Init();
        SingletonMono_Destroyable<BulletManager>.Instance.Init();
        SingletonMono_Destroyable<BuffManager>.Instance.Init();
        SingletonMono_Destroyable<UIManager>.Instance.Init();
        SingletonMono<IAPManager>.Instance.Init();
        SingletonMono_Destroyable<MissionManager>.Instance.Hide();

        // Clears both the local pause flag and the UI pause, since IsPause reports true if either
        // is set.
        SetPause(false);
        SingletonMono_Destroyable<UIManager>.Instance.SetPause(false);

        // Fills the last 10% of the bar over one second: after 0.5 s progress is 0.95 and shows
        // 95%. The clamp makes sumTime reach waitTime exactly, so the equality check ends the loop
        // after the 100% frame is drawn.
        float waitTime = 1.0f;
        float sumTime = 0.0f;

        while (true)
        {
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0.0f, waitTime);
            float progress = 0.9f + 0.1f * (sumTime / waitTime);
            loadingProgress.fillAmount = progress;
            loadingProgressPercentage.text = string.Format("{0}%", Mathf.CeilToInt(progress * 100.0f));
            yield return null;
            if (sumTime == waitTime)
                break;
        }

        // inited is set one frame after the bar reaches 100%; from then on Update runs.
        yield return null;
        inited = true;
        // Resumes four stages below the highest cleared stage, at least 1: a cleared maximum of 12
        // starts at stage 8, and a cleared maximum of 3 starts at 1.
        currentStage = Mathf.Clamp(Singleton<DataManager>.Instance.userData.GetClearedMaxStageLevel() - 4, 1, int.MaxValue);
        SetCurrentStage(currentStage);
        StartStage(true);

        // The splash hides right after the first stage starts, and missions initialise half a
        // second later.
        start.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        SingletonMono_Destroyable<MissionManager>.Instance.Init();
    }

    /// <summary>
    /// Handle of the running music loop, kept so StopBGM can stop it before a new one starts.
    /// </summary>
    IEnumerator iePlayBGM;

    public void PlayBGM()
    {
        // With background sound switched off nothing plays, and any loop already running is left
        // as is.
        if (GameOption.GetOptionValue(eOptionType.BackgroundSoundOnOff) == 0)
        {
            return;
        }

        // Stopping first keeps a single music loop when PlayBGM is called again.
        StopBGM();
        iePlayBGM = coPlayBGM();
        StartCoroutine(iePlayBGM);
    }

    public void StopBGM()
    {
        if (iePlayBGM == null)
            return;

        StopCoroutine(iePlayBGM);
    }

    IEnumerator coPlayBGM()
    {
        // Replays the track each time accumulated real time reaches the track length reported by
        // the sound manager; it uses Time.deltaTime, so game speed and pause do not affect it, and
        // it runs until stopped.
        float sumTime = 0.0f;

        SingletonMono_Destroyable<SoundManager>.Instance.PlayBGM(string.Empty, 0f, true, 0.3f);

        while (true)
        {
            sumTime = sumTime + Time.deltaTime;

            if (sumTime >= SingletonMono_Destroyable<SoundManager>.Instance.GetCurrentBGMPlayTime())
            {
                sumTime = 0.0f;
                SingletonMono_Destroyable<SoundManager>.Instance.PlayBGM(string.Empty, 0f, true, 0.3f);
            }
            yield return null;
        }
    }
    
    // Update

    void Update()
    {
        // Nothing runs before coInit finishes or while paused, and DataManager.Update is skipped
        // while paused as well.
        if (!inited)
            return;

        if (IsPause())
            return;

        Singleton<DataManager>.Instance.Update();

        // Frame limiter: frames are skipped until stored time plus this frame reaches one frame
        // length, and the surplus carries over. At 60 fps with 0.010 s stored and a 0.012 s frame,
        // 0.022 passes and about 0.0053 carries.
        if (limitFrame)
        {
            if (sumTimeForFrame + Time.deltaTime < GetFrameRate())
            {
                sumTimeForFrame += Time.deltaTime;
                return;
            }

            sumTimeForFrame = Mathf.Clamp(sumTimeForFrame + Time.deltaTime - GetFrameRate(), 0.0f, GetFrameRate());
        }

        // Battle managers update in this order on each ticked frame: units, bullets, UI, combat
        // text.
        if (!stopBattle)
        {
            SingletonMono_Destroyable<UnitManager>.Instance.BattleUpdate();
            SingletonMono_Destroyable<BulletManager>.Instance.BattleUpdate();
            SingletonMono_Destroyable<UIManager>.Instance.BattleUpdate();
            SingletonMono_Destroyable<CombatTextManager>.Instance.BattleUpdate();
        }
    }

    float GetFrameRate()
    {
        int fps = this.fps;

        float frameRate = 1.0f / fps;
        return frameRate;
    }

    /// <summary>
    /// Time step for battle logic: zero while paused, otherwise capped at 0.2 s. With speed 1.5 a
    /// 0.016 s frame gives 0.024, and a 0.2 s hitch gives 0.3, clamped to 0.2. In limited mode a
    /// long frame uses the real frame time and a short one a fixed frame length, both scaled by
    /// game speed whatever applyGameSpeed says.
    /// </summary>
    public float GetDeltaTime(bool applyGameSpeed = true)
    {
        if (IsPause())
        {
            return 0.0f;
        }

        if (limitFrame)
        {
            if (Time.deltaTime > GetFrameRate())
            {
                return Mathf.Clamp(Time.deltaTime * GetGameSpeed(), 0.0f, 0.2f);
            }
            return GetFrameRate() * GetGameSpeed();
        }

        if (applyGameSpeed)
        {
            return Mathf.Clamp(Time.deltaTime * GetGameSpeed(), 0.0f, 0.2f);
        }
        return Mathf.Clamp(Time.deltaTime, 0.0f, 0.2f);
    }

    public float GetGameSpeed()
    {
        return gameSpeed;
    }

    public void SetGameSpeed(float gameSpeed)
    {
        this.gameSpeed = gameSpeed;
    }

    // pause
    public void SetPause(bool pause, bool force = false)
    {
        // Sets only the local flag; IsPause also consults the UI manager.
        this.pause = pause;
    }

    public bool IsPause()
    {
        if (!inited)
        {
            return true;
        }

        if (SingletonMono_Destroyable<UIManager>.Instance.IsPause())
        {
            return true;
        }
        return pause;
    }

    public static bool IsInited()
    {
        return inited;
    }

    public void SetCurrentGameType(eGameType gameType)
    {
        currentGameType = gameType;
    }

    public eGameType GetCurrentGameType()
    {
        return currentGameType;
    }

    /// <summary>
    /// Clamps to at least 1, records the stage minus one (at least 1) as the cleared level in user
    /// data and updates the label; stage 8 records 7 and stage 1 records 1.
    /// </summary>
    public void SetCurrentStage(int stage)
    {
        currentStage = Mathf.Clamp(stage, 1, int.MaxValue);
        Singleton<DataManager>.Instance.userData.SetClearedStageLevel(Mathf.Clamp(stage - 1, 1, int.MaxValue));

        this.stage.text = string.Format("STAGE {0}", currentStage);
    }

    public int GetCurrentStage()
    {
        return currentStage;
    }

    public void RestartStage()
    {
        // Replays from one stage below the highest cleared stage; the PvP and dungeon finish
        // coroutines use it to return to the stage loop.
        currentStage = Mathf.Clamp(Singleton<DataManager>.Instance.userData.GetClearedMaxStageLevel() - 1, 1, int.MaxValue);
        SetCurrentStage(currentStage);
        StartStage(true);
    }

    public void StartPrevMaxStage(int prevStageLevel = 1)
    {
        // Like RestartStage with a chosen step back; the default of 1 gives the same stage as
        // RestartStage.
        currentStage = Mathf.Clamp(Singleton<DataManager>.Instance.userData.GetClearedMaxStageLevel() - prevStageLevel, 1, int.MaxValue);
        SetCurrentStage(currentStage);
        StartStage(true);
    }

    private void StopStartCoroutine()
    {
        // Cancels any pending SetNextStage or SetPrevStage invoke, then stops and clears each
        // stored start coroutine.
        CancelInvoke();
        for (int i = 0; i < ieStartBattle.Length; i++)
        {
            if (ieStartBattle[i] != null)
            {
                StopCoroutine(ieStartBattle[i]);
                ieStartBattle[i] = null;
            }
        }
    }

    public void FinishBattle(eBattleResult battleResult)
    {
        // Set before dispatch so a fade started afterwards takes the finish branch in OnComplete;
        // game types without a case here do nothing else.
        finishedBattle = true;

        switch(GetCurrentGameType())
        {
            case eGameType.Stage:
                FinishStage(battleResult);
                break;
            case eGameType.Dungeon:
                FinishDungeon(battleResult);
                break;
            case eGameType.PvP:
                FinishPvP(battleResult);
                break;
        }
    }

    public void StartStage(bool createAllUnit = false)
    {
        // Pending stage changes are cancelled and unit processing and the fade are stopped before
        // the new start coroutine runs, so a queued SetNextStage or SetPrevStage cannot fire on
        // top of it.
        CancelInvoke();
        StopStartCoroutine();
        SingletonMono_Destroyable<UnitManager>.Instance.StopProcess();
        fade.Stop();
        StartCoroutine(coStartStage(createAllUnit));
    }

    void FinishStage(eBattleResult battleResult)
    {
        this.battleResult = battleResult;
        // A win pays gold and advances after two seconds of game time (about 1.33 s at speed 1.5);
        // a loss stops the battle at once, removes every unit and falls back after the same delay.
        if (battleResult == eBattleResult.Win)
        {
            DoRewardGold();
            Invoke("SetNextStage", GetTime(2.0f));
        }
        else
        {
            stopBattle = true;
            SingletonMono_Destroyable<UnitManager>.Instance.DestroyAll();
            Invoke("SetPrevStage", GetTime(2.0f));
        }
    }

    void DoRewardGold()
    {
        // 방치 보상 2016-02-23
        long value = 0;
        // Gold per stage win: a stage above the real cleared maximum pays stage times 3 plus 2, so
        // stage 10 pays 32; a stage already cleared pays the base-3 logarithm of the stage,
        // converted by Util.ToLong, plus 2.
        int curStage = GetCurrentStage();
        if (Singleton<DataManager>.Instance.userData.GetClearedRealMaxStageLevel() < curStage)
        {
            value = (curStage * 3) + 2;
        }
        else
        {
            value = Util.ToLong(Mathf.Log(curStage, 3)) + 2;
        }

        Singleton<DataManager>.Instance.UpdateAsset(eAssetType.Gold, value);
    }
    
    IEnumerator coStartStage(bool createAllUnit)
    {
        // Waits until stopBattle is cleared (by the background slide after a win, for example),
        // then holds it itself so Update does not tick half-built teams.
        while (stopBattle)
        {
            yield return null;
        }
        stopBattle = true;

        SetCurrentGameType(eGameType.Stage);

        // A full start rebuilds every unit and clears combat text; a next-stage start keeps the
        // heroes, revives them and replaces only the enemy team.
        if (createAllUnit)
        {
            SingletonMono_Destroyable<CombatTextManager>.Instance.DestroyAll();
            SingletonMono_Destroyable<UnitManager>.Instance.CreateAllUnit();
        }
        else
        {
            SingletonMono_Destroyable<UnitManager>.Instance.DestroyTeam(eUnitTeam.Enemy);
            SingletonMono_Destroyable<UnitManager>.Instance.ReviveHero();
            SingletonMono_Destroyable<UnitManager>.Instance.CreateUnit(eUnitTeam.Enemy, false);
        }

        SingletonMono_Destroyable<UnitManager>.Instance.ResetAllUnitAttackSumTime();
        
        // The battle resumes only after every unit reports ready plus 0.2 s; finishedBattle is
        // reset here too, so a later fade takes the start branch again.
        while (!SingletonMono_Destroyable<UnitManager>.Instance.IsAllReadyToBattle())
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        stopBattle = false;
        finishedBattle = false;
    }

    // pvp
    public void StartPvP(ePvPType pvpType, SearchPvPResultClass pvp)
    {
        // save object
        this.pvp = pvp;
        this.pvpType = pvpType;

        SetCurrentGameType(eGameType.PvP);
        // StopAllCoroutines also ends the music loop and any stage, slide or start coroutine
        // running on this component. The fight is set up in OnComplete once this fade-out
        // finishes, which runs coStartPvP.
        StopAllCoroutines();
        CancelInvoke();
        SingletonMono_Destroyable<UnitManager>.Instance.StopProcess();
        fade.Stop();
        stopBattle = true;
        finishedBattle = false;
        SingletonMono_Destroyable<UnitManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<BulletManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<CombatTextManager>.Instance.DestroyAll();
        fade.InitFade(eFadeType.FadeOut, eFadeEffectType.Mesh);
        fade.DoFadeOut(this, false, 0.4f);
    }

    /// <summary>
    /// Runs behind the faded screen: resets the background position, switches the menus to the hero
    /// DPS view and shows the PvP panel, background and a rock environment.
    /// </summary>
    IEnumerator coStartPvP()
    {
        SingletonMono_Destroyable<UIManager>.Instance.ShowTopRightMenu(false);

        bg.transform.position = orgBGPos;

        SingletonMono_Destroyable<DPSManager>.Instance.DoClear(eGameType.PvP);
        SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.Hero, false);
        SingletonMono_Destroyable<MainMenu>.Instance.SetEnable(false);
        SingletonMono_Destroyable<HeroUI>.Instance.ShowMenu(eHeroMenu.DPS, 1);

        SingletonMono_Destroyable<UIManager>.Instance.pvpInfoUI.Show();

        bgCurrent.sprite = GetSprite("pvpbg1");
        ActiveRandomEnv(eBGTheme.RockArea);
        stage.text = "PvP";

        // One frame passes before the two heroes are created; fighting starts when the fade-in
        // completes and OnComplete clears stopBattle.
        yield return null;

        SingletonMono_Destroyable<UnitManager>.Instance.CreateHero(eUnitTeam.Ally);
        SingletonMono_Destroyable<UnitManager>.Instance.CreateHero(eUnitTeam.Enemy);

        fade.DoFadeIn(this, false, 1.0f);
        yield return null;
    }

    public void FinishPvP(eBattleResult battleResult)
    {
        // Stops and pauses the fight and shows the result; the scene is torn down only later, when
        // DoFinishPvP fades out and OnComplete runs coFinishPvP.
        stopBattle = true;
        finishedBattle = true;
        SetPause(true);

        SingletonMono_Destroyable<PvPUI>.Instance.pvp.SetButtonEnable(true);
        SingletonMono_Destroyable<UIManager>.Instance.pvpInfoUI.ShowResult(pvpType, battleResult);

        // The beginner mission completes on a beginner daily fight whatever the result.
        if (pvpType == ePvPType.BeginnerDaily && SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.BeginnerPvP)
        {
            SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
            SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
        }

        // 업적
        if (battleResult == eBattleResult.Win)
        {
            switch(pvpType)
            {
                case ePvPType.Normal:
                    Singleton<DataManager>.Instance.IncreaseArchivementCount(eArchivementID.NormalPvPWin, 1);
                    break;
                case ePvPType.Season:
                    Singleton<DataManager>.Instance.IncreaseArchivementCount(eArchivementID.SeasonPvPWin, 1);
                    break;
                case ePvPType.BeginnerDaily:
                    Singleton<DataManager>.Instance.IncreaseArchivementCount(eArchivementID.BeginnerPvPWin, 1);
                    break;
                case ePvPType.ExpertDaily:
                    Singleton<DataManager>.Instance.IncreaseArchivementCount(eArchivementID.ExpertPvPWin, 1);
                    break;
            }

            // A win is reported to the server with this fight's pvpNo, and the local PvP info is
            // refreshed in OnResult after success; a loss refreshes it at once.
            RequestSendPvPWinClass req = new RequestSendPvPWinClass();
            req.userID = Singleton<DataManager>.Instance.GetUserID();
            req.pvpNo = pvp.pvpNo;
            SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.SendPvPWin, req.ToJson());

            this.battleResult = battleResult;
        }
        else
        {
            Singleton<DataManager>.Instance.userData.userSaveData.UpdateMyPvPInfo();
        }
    }

    public void DoFinishPvP()
    {
        // Because finishedBattle is set, completion of this fade-out runs coFinishPvP.
        fade.DoFadeOut(this, false, 0.4f);
    }

    IEnumerator coFinishPvP()
    {
        // Cleared first so the coStartStage started by RestartStage below does not wait on it.
        stopBattle = false;
        SingletonMono_Destroyable<UnitManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<BulletManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<CombatTextManager>.Instance.DestroyAll();

        SetCurrentGameType(eGameType.Stage);

        // Restores the stage background and theme from curBgIndex, which the PvP and dungeon paths
        // leave unchanged.
        bgCurrent.sprite = GetSprite(string.Format("bg{0}", curBgIndex + 1));
        eBGTheme theme = (eBGTheme)curBgIndex;
        ActiveRandomEnv(theme);        

        RestartStage();

        SingletonMono_Destroyable<MainMenu>.Instance.SetEnable(true);
        SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.PvP, false);
        SingletonMono_Destroyable<PvPUI>.Instance.ShowTab(1);

        fade.DoFadeIn(this, false, 1.0f);
        SingletonMono_Destroyable<UIManager>.Instance.pvpInfoUI.Hide();
        SingletonMono_Destroyable<UIManager>.Instance.ShowTopRightMenu(true);
        // Undoes the pause set in FinishPvP.
        SetPause(false);

        yield return null;
    }

    // dungeon
    public void StartDungeon(DungeonInfo dungeon, int level)
    {
        this.dungeon = dungeon;
        this.dungeonLevel = level;

        SetCurrentGameType(eGameType.Dungeon);
        // Same teardown as StartPvP; after the fade-out OnComplete runs coStartDungeon with the
        // dungeon and level saved above.
        StopAllCoroutines();
        CancelInvoke();
        SingletonMono_Destroyable<UnitManager>.Instance.StopProcess();
        fade.Stop();
        stopBattle = true;
        finishedBattle = false;
        SingletonMono_Destroyable<UnitManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<BulletManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<CombatTextManager>.Instance.DestroyAll();
        fade.InitFade(eFadeType.FadeOut, eFadeEffectType.Mesh);
        fade.DoFadeOut(this, false, 0.4f);
    }

    IEnumerator coStartDungeon()
    {
        // Dungeon entry clears pause here so the battle can tick once the fade-in ends.
        SetPause(false);
        SingletonMono_Destroyable<UIManager>.Instance.ShowTopRightMenu(false);

        bg.transform.position = orgBGPos;

        SingletonMono_Destroyable<DPSManager>.Instance.DoClear(eGameType.Dungeon);
        SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.Hero, false);
        SingletonMono_Destroyable<MainMenu>.Instance.SetEnable(false);
        SingletonMono_Destroyable<HeroUI>.Instance.ShowMenu(eHeroMenu.DPS, 2);

        // Each dungeon type has its own background; Swamp uses the swamp environment and the other
        // two the rock one, and any other type keeps the current sprite.
        switch(dungeon.dungeonType)
        {
            case eDungeonType.Swamp:
                bgCurrent.sprite = GetSprite("dungeonbg1");
                ActiveRandomEnv(eBGTheme.Swamp);
                break;
            case eDungeonType.DragonLair:
                bgCurrent.sprite = GetSprite("dungeonbg2");
                ActiveRandomEnv(eBGTheme.RockArea);
                break;
            case eDungeonType.Hell:
                bgCurrent.sprite = GetSprite("dungeonbg3");
                ActiveRandomEnv(eBGTheme.RockArea);
                break;
        }
        
        stage.text = "DUNGEON";

        yield return null;

        // One ally hero faces a boss; as with PvP, fighting starts when the fade-in completes.
        SingletonMono_Destroyable<UnitManager>.Instance.CreateHero(eUnitTeam.Ally);
        SingletonMono_Destroyable<UnitManager>.Instance.CreateBoss();
        
        fade.DoFadeIn(this, false, 1.0f);
        yield return null;
    }

    /// <summary>
    /// Reused for each dungeon result: cleared on every FinishDungeon call, and the same list
    /// object is handed to the result UI.
    /// </summary>
    List<AssetInfoClass> rewardItemlist = new List<AssetInfoClass>();
    public void FinishDungeon(eBattleResult battleResult)
    {
        // Unlike FinishPvP, units are removed at once and the game is not paused.
        SingletonMono_Destroyable<PvPUI>.Instance.pvp.SetButtonEnable(true);
        
        this.battleResult = battleResult;

        finishedBattle = true;
        stopBattle = true;
        SingletonMono_Destroyable<UnitManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<BulletManager>.Instance.DestroyAll();
        SingletonMono_Destroyable<CombatTextManager>.Instance.DestroyAll();

        rewardItemlist.Clear();
        if (battleResult == eBattleResult.Win)
        {
            // 업적
            Singleton<DataManager>.Instance.IncreaseArchivementCount(eArchivementID.ClearDungeon, 1);
            // 클리어 레벨
            dungeon.IncreaseClearLevel();
            // 아이템 보상

            // B
            ItemInfo item = dungeon.GetDropItem(eItemQuality.B);
            // One B item always drops on a win, in the amount set for this level.
            int amount = dungeon.GetDropCount(eItemQuality.B, this.dungeonLevel);
            rewardItemlist.Add(new AssetInfoClass() { assetType = eAssetType.Item, itemID = item.itemID, itemQuility = item.itemQuality, amount = amount });

            // A
            int val = Mathf.FloorToInt(dungeon.GetDropRate(eItemQuality.A, this.dungeonLevel) * 1000.0f);
            // A and S each roll 0 to 999 against the drop rate times 1000, rounded down; a rate of
            // 0.25 gives 250, and rolls 0 through 250 pass.
            if (UnityEngine.Random.Range(0, 1000) <= val)
            {
                item = dungeon.GetDropItem(eItemQuality.A);
                amount = dungeon.GetDropCount(eItemQuality.A, this.dungeonLevel);
                rewardItemlist.Add(new AssetInfoClass() { assetType = eAssetType.Item, itemID = item.itemID, itemQuility = item.itemQuality, amount = amount });
            }

            // S
            val = Mathf.FloorToInt(dungeon.GetDropRate(eItemQuality.S, this.dungeonLevel) * 1000.0f);
            if (UnityEngine.Random.Range(0, 1000) <= val)
            {
                item = dungeon.GetDropItem(eItemQuality.S);
                amount = dungeon.GetDropCount(eItemQuality.S, this.dungeonLevel);
                rewardItemlist.Add(new AssetInfoClass() { assetType = eAssetType.Item, itemID = item.itemID, itemQuility = item.itemQuality, amount = amount });
            }

            // 메일
            MailInfo mail = new MailInfo();
            // The rewards are delivered as one mail holding every dropped item, not added to the
            // inventory here.
            mail.title = Locale.Text("던전 클리어 보상");
            mail.assetList.AddRange(rewardItemlist.ToArray());
            Singleton<DataManager>.Instance.userData.AddMail(mail, 7);
            
            if (SingletonMono_Destroyable<MissionManager>.Instance.GetCurrentMissionID() == eMissionID.DungeonClear)
            {
                SingletonMono_Destroyable<SelectArrow>.Instance.DoHide();
                SingletonMono_Destroyable<MissionManager>.Instance.SetCompleteCurrentMission(true);
            }
        }

        // Shown for both win and loss; on a loss the list is empty.
        SingletonMono_Destroyable<UIManager>.Instance.dungeonInfoUI.Show(battleResult, rewardItemlist);
    }

    public void DoFinishDungeon()
    {
        // Because finishedBattle is set, completion of this fade-out runs coFinishDungeon.
        fade.DoFadeOut(this, false, 0.4f);
    }

    IEnumerator coFinishDungeon()
    {
        // Units were already removed in FinishDungeon, so only the flag, mode, background, stage
        // and menus are restored; clearing stopBattle lets the restarted stage begin.
        stopBattle = false;

        SetCurrentGameType(eGameType.Stage);

        bgCurrent.sprite = GetSprite(string.Format("bg{0}", curBgIndex + 1));
        eBGTheme theme = (eBGTheme)curBgIndex;
        ActiveRandomEnv(theme);

        RestartStage();

        SingletonMono_Destroyable<MainMenu>.Instance.SetEnable(true);
        SingletonMono_Destroyable<MainMenu>.Instance.ShowMenu(eMainManu.PvP, false);
        SingletonMono_Destroyable<UIManager>.Instance.ShowTopRightMenu(true);
        SetPause(false);

        fade.DoFadeIn(this, false, 1.0f);

        yield return null;
    }


    /// <summary>
    /// Called by Invoke after a win: living heroes are healed, the battle is held while the
    /// background slides forward, and the stage starts without rebuilding heroes; coStartStage
    /// waits until coChangeBG clears stopBattle.
    /// </summary>
    void SetNextStage()
    {
        SingletonMono_Destroyable<UnitManager>.Instance.DoHealAliveHero();

        stopBattle = true;
        SingletonMono_Destroyable<BulletManager>.Instance.DestroyGroundEffect();
        ChangeBG(curBgIndex + 1);
        SetCurrentStage(currentStage + 1);
        StartStage(false);
    }

    /// <summary>
    /// Called by Invoke after a loss, with stopBattle already set by FinishStage: the background
    /// slides back, the stage drops by four (stage 3 becomes 1 after the clamp) and every unit is
    /// rebuilt.
    /// </summary>
    void SetPrevStage()
    {
        SingletonMono_Destroyable<BulletManager>.Instance.DestroyAll();
        ChangeBG(curBgIndex - 1, false);
        SetCurrentStage(currentStage - 4);
        StartStage(true);
    }

    public bool IsFinishedBattle()
    {
        return finishedBattle;
    }

    /// <summary>
    /// Slides to the next background without changing the stage number.
    /// </summary>
    public void OnClick_ChangeBG()
    {
        ChangeBG(curBgIndex + 1);
    }

    public void ChangeBG(int curBgIndex, bool next = true)
    {
        StartCoroutine(coChangeBG(curBgIndex, next));
    }

    IEnumerator coChangeBG(int curBgIndex, bool next)
    {
        // Moving forward slides the background root left toward x = -7.55 and moving back slides
        // it right toward 7.55, over one second; the curve value at each point sets the fraction
        // of that distance.
        float goalXPos = -7.55f;
        if (next == false)
        {
            goalXPos = 7.55f;
        }
        float aniTime = 1f;
        float sumTime = 0f;
        while (true)
        {
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0f, aniTime);

            float xPos = curve.Evaluate(sumTime / aniTime);
            Vector3 pos = bg.transform.position;
            pos.x = goalXPos * xPos;
            bg.transform.position = pos;

            yield return null;
            if (sumTime == aniTime)
            {
                break;
            }
        }

        // Wraps the index into 0 to 6: 7 becomes 0 and -1 becomes 6. The neighbours wrap the same
        // way, so at index 6 the right panel shows bg1 and at index 0 the left shows bg7.
        if (curBgIndex == TOTAL_STAGE_BG_COUNT)
        {
            curBgIndex = 0;
        }
        else if (curBgIndex < 0)
        {
            curBgIndex = TOTAL_STAGE_BG_COUNT - 1;
        }

        int nextBgIndex = curBgIndex + 1;
        if (nextBgIndex == TOTAL_STAGE_BG_COUNT)
        {
            nextBgIndex = 0;
        }
        else if (nextBgIndex < 0)
        {
            nextBgIndex = TOTAL_STAGE_BG_COUNT - 1;
        }

        int prevBgIndex = curBgIndex - 1;
        if (prevBgIndex == TOTAL_STAGE_BG_COUNT)
        {
            prevBgIndex = 0;
        }
        else if (prevBgIndex < 0)
        {
            prevBgIndex = TOTAL_STAGE_BG_COUNT - 1;
        }

        // The sprites are reassigned around the new index and the root snaps back to orgBGPos.
        this.curBgIndex = curBgIndex;
        bgCurrent.sprite = GetSprite(string.Format("bg{0}", curBgIndex + 1));
        bgRight.sprite = GetSprite(string.Format("bg{0}", nextBgIndex + 1));
        bgLeft.sprite = GetSprite(string.Format("bg{0}", prevBgIndex + 1));
        bg.transform.position = orgBGPos;

        eBGTheme theme = (eBGTheme)curBgIndex;
        ActiveRandomEnv(theme);

        // The battle is released one second after the slide, and the waiting coStartStage then
        // takes over.
        yield return new WaitForSeconds(1);
        stopBattle = false;
    }

    Sprite GetSprite(string name)
    {
        // Looks the name up in texturesNames and returns the sprite at the same position; the name
        // must match a loaded sprite exactly.
        Sprite sprite = textures[System.Array.IndexOf<string>(texturesNames, name)];
        return sprite;
    }

    void AllEnvDeactive()
    {
        for (int i = 0; i < envForestList.Length; i++)
        {
            GameObject go = envForestList[i];
            go.SetActive(false);
        }
        for (int i = 0; i < envDesertList.Length; i++)
        {
            GameObject go = envDesertList[i];
            go.SetActive(false);
        }
        for (int i = 0; i < envSwampList.Length; i++)
        {
            GameObject go = envSwampList[i];
            go.SetActive(false);
        }
        for (int i = 0; i < envWinterList.Length; i++)
        {
            GameObject go = envWinterList[i];
            go.SetActive(false);
        }
        for (int i = 0; i < envRockAreaList.Length; i++)
        {
            GameObject go = envRockAreaList[i];
            go.SetActive(false);
        }
    }

    void ActiveRandomEnv(eBGTheme theme)
    {
        // Every environment object is turned off first, and with the performance option at 0 none
        // is turned back on.
        AllEnvDeactive();

        if (GameOption.GetOptionValue(eOptionType.GamePerformance) == 0)
        {
            return;
        }

        // Otherwise one random object from the theme's list is shown, and paired themes share a
        // list. Random.Range with int bounds excludes the upper bound, so the index fits a
        // non-empty list.
        switch(theme)
        {
            case eBGTheme.Forest1:
            case eBGTheme.Forest2:
                envForestList[Random.Range(0, envForestList.Length)].SetActive(true);
                break;
            case eBGTheme.Desert:
                envDesertList[Random.Range(0, envDesertList.Length)].SetActive(true);
                break;
            case eBGTheme.Swamp:
                envSwampList[Random.Range(0, envSwampList.Length)].SetActive(true);
                break;
            case eBGTheme.Winter1:
            case eBGTheme.Winter2:
                envWinterList[Random.Range(0, envWinterList.Length)].SetActive(true);
                break;
            case eBGTheme.RockArea:
                envRockAreaList[Random.Range(0, envRockAreaList.Length)].SetActive(true);
                break;
        }
    }
    
    /// <summary>
    /// Turns a delay in game seconds into real seconds: 2.0 at speed 1.5 gives about 1.33.
    /// </summary>
    public float GetTime(float time)
    {
        return time / gameSpeed;
    }

    public int GetDungeonLevel()
    {
        return dungeonLevel;
    }

    public DungeonInfo GetDungeon()
    {
        return dungeon;
    }

    // FADE IN OUT
    public void OnComplete(eFadeType fadeType, eFadeEffectType fadeEffectType)
    {
        // Moves PvP and dungeon fights along. Before a fight ends, a finished fade-out runs the
        // setup coroutine and a finished fade-in clears stopBattle to start fighting; after it
        // ends, a fade-out runs the finish coroutine, and a fade-in does nothing here.
        if (finishedBattle == false)
        {
            if (fadeType == eFadeType.FadeOut)
            {
                switch(GetCurrentGameType())
                {
                    case eGameType.PvP:
                        StartCoroutine(coStartPvP());
                        break;
                    case eGameType.Dungeon:
                        StartCoroutine(coStartDungeon());
                        break;
                }
            }
            else
            {
                stopBattle = false;
            }
        }
        else
        {
            if (fadeType == eFadeType.FadeOut)
            {
                switch (GetCurrentGameType())
                {
                    case eGameType.PvP:
                        StartCoroutine(coFinishPvP());
                        break;
                    case eGameType.Dungeon:
                        StartCoroutine(coFinishDungeon());
                        break;
                }
            }
        }
    }

    /// <summary>
    /// True while the splash shown in Awake is active, which lasts until coInit starts the first
    /// stage.
    /// </summary>
    public bool IsShowStartSplash()
    {
        return start.activeSelf;
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, System.Object data)
    {
        // Only the PvP win report is handled: success refreshes local PvP info, and any other
        // result shows a retry popup.
        switch(apiType)
        {
            case eServerAPIType.SendPvPWin:
                if (result == eServerResult.SUCCESS)
                {
                    Singleton<DataManager>.Instance.userData.userSaveData.UpdateMyPvPInfo();
                }
                else
                {
                    SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
                }
                break;
        }
    }

    void OnApplicationQuit()
    {
        // Saves user data when the application quits.
        Singleton<DataManager>.Instance.ForceSaveData();
    }

    public void Quit()
    {
        // Pauses the game and quits only after user data reports the save finished, checking once
        // per frame.
        SetPause(true);
        StartCoroutine(coQuit());
    }

    IEnumerator coQuit()
    {
        Singleton<DataManager>.Instance.ForceSaveData();

        while (true)
        {
            if (Singleton<DataManager>.Instance.userData.IsFinishedSave())
            {
                break;
            }
            yield return null;
        }
        Application.Quit();
    }
}
