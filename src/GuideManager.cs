/*
 * Runs the beginner tutorial dialog. Show fills the label with the text for a step, pauses the
 * game, moves the dialog onto the message box layer so only it takes input, then lets a typewriter
 * effect reveal the text. A click either completes the typing or, once typing is done, closes the
 * dialog and moves on to the following step. Some steps end a sequence and hand input back to the
 * normal UI layer. While the pointing hand is visible, Update pulses its scale.
 */
using UnityEngine;


public class GuideManager : SingletonMono_Destroyable<GuideManager>
{
    public GameObject   main;
    public GameObject   shadow;
    public UILabel      text;
    public GameObject   hand;

    public AnimationCurve   curve;

    //타자치는 효과
    public TypewriterEffect typeEffect;


    public void Init()
    {
    }

    /// <summary>
    /// Set by Show; OnClick_Guide reads it to decide whether to chain to the next step or end the
    /// sequence.
    /// </summary>
    eGuideStep  currentStep;

    // 버튼 애니메이션
    bool    inverseEffect = false;
    /// <summary>
    /// Seconds elapsed in the current half of the pulse, kept between 0 and ANI_TIME.
    /// </summary>
    float   sumTime;
    const float ANI_TIME = 0.4f;

    private void Update()
    {
        // 가이드창이 없거나 꺼져있으면 리턴
        if (main == null) return;
        if (!main.activeSelf) return;

        // 손모양 버튼이 꺼져있으면 리턴
        if (!hand.activeSelf) return;

        // 게임이 초기화되지 않았으면 리턴
        if (!GameManager.inited) return;

        // 시작 Splash 출력 중이면 리턴
        if (GameManager.Instance.IsShowStartSplash()) return;

        // 버튼 애니메이션		
        float value;
        // The forward half samples the curve from 0 to 1 and the inverse half from 1 back to 0, so
        // the hand grows and then shrinks over 0.8 seconds in all.
        if (!inverseEffect)
        {
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0, ANI_TIME);
            value = curve.Evaluate(sumTime / ANI_TIME);
        }
        else
        {
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0, ANI_TIME);
            value = curve.Evaluate((ANI_TIME - sumTime) / ANI_TIME);
        }

        // For example, at sumTime 0.2 in the forward half the curve is sampled at 0.5; a curve
        // value of 0.5 there gives scale 1.05, and a curve value of 1 gives 1.1.
        float newScale = 1.0f + (value * 0.1f);
        hand.transform.localScale = new Vector3(newScale, newScale, newScale);

        // The clamp makes sumTime land exactly on ANI_TIME, so this test always fires at the end
        // of a half, flips direction and restarts the timer.
        if (sumTime >= ANI_TIME)
        {
            inverseEffect = !inverseEffect;
            sumTime = 0;
        }
    }

    public void SetFocus()
    {
        // Putting this object on the MessageBox layer and limiting the UI camera's events to that
        // layer makes only the guide clickable.
        Util.SetLayer(transform, eLayerType.MessageBox);
        UIManager.Instance.SetUICameraEventMask(eLayerType.MessageBox);
    }

    public void Show(eGuideStep step)
    {
        // 초기화 안되면 리턴
        if (!GameManager.inited) return;

        // 시작 Splash 출력 중이면 리턴
        if (GameManager.Instance.IsShowStartSplash()) return;

        // 타자 치는 효과 완료 여부
        finishedTypEffect = false;
        // readyToEffect stays false until SetBeginTypeEffect runs 0.2 seconds later, so
        // OnFinishTypeEffect ignores any finish signal that arrives before then.
        readyToEffect = false;

        // 창 보이게 하기
        main.SetActive(true);

        // 손 모양 버튼 숨기기
        hand.SetActive(false);

        // 포커스 설정
        SetFocus();

        // 포커스 맞춘 동안 일시정지
        GameManager.Instance.SetPause(true, false);

        // 그림자 보이게 하기
        shadow.SetActive(true);

        currentStep = step;

        // 버튼 애니메이션
        inverseEffect = false;
        // Each new step restarts the hand pulse from its growing half.
        sumTime = 0;

        // A step without a case leaves the previous step's text in the label.
        switch (step)
        {
            case eGuideStep.Welcome1:
                // Locale.Text receives the full source sentence including its NGUI color tags,
                // where each [-] closes the most recent color.
                text.text =Locale.Text("[5D3429FF]안녕~ 게임에 접속한걸 환영해. 이제부터 게임을 쉽게 진행할 수 있도록 알려줄께.[-]");
                break;
            case eGuideStep.Welcome2:
                text.text = Locale.Text("[5D3429FF]처음 시작하는 초보자라면 [E17643FF]초보자 미션[-]을 단계별로 완료하는게 좋아.[-]");
                break;
            case eGuideStep.Welcome3:
                text.text = Locale.Text("[5D3429FF][E17643FF]초보자 미션[-]중 [E17643FF]느낌표[-]는 미션을 진행중인 상태, [E17643FF]물음표[-]는 미션을 완료한 상태를 나타내.[-]");
                break;
            case eGuideStep.Welcome4:
                text.text = Locale.Text("[5D3429FF][E17643FF]초보자 미션[-]을 완료하면 [E17643FF]물음표[-]를 터치해서 보상을 받고 다음 미션을 수행할 수 있어.[-]");
                break;
            case eGuideStep.Welcome5:
                text.text = Locale.Text("[5D3429FF][E17643FF]초보자 미션[-]은 게임 화면에서 [E17643FF]화살표[-]만 잘보고 진행하면 편하게 완료할 수 있을거야.[-]");
                break;
            case eGuideStep.Welcome6:
                text.text = Locale.Text("[5D3429FF]자 그럼 첫 [E17643FF]초보자 미션[-]을 진행해 볼까?[-]");
                break;
            case eGuideStep.QuestOpen1:
                text.text = Locale.Text("[5D3429FF]먼저 영웅 레벨업에 사용하는 [E17643FF]실버[-]는 퀘스트를 통해 얻을 수 있어. 우선 퀘스트 오픈을 해볼까?");
                break;
            case eGuideStep.QuestOpen2:
                text.text = Locale.Text("[5D3429FF]게임 화면 하단의 [E17643FF]화살표[-]를 따라 퀘스트 메뉴를 선택하고 퀘스트를 오픈해볼래.[-]");
                break;
            case eGuideStep.QuestOpenComplete1:
                text.text = Locale.Text("[5D3429FF]좋았어~! 첫 [E17643FF]초보자 미션[-]을 완료했네. 축하해~[-]");
                break;
            case eGuideStep.QuestOpenComplete2:
                text.text = Locale.Text("[5D3429FF]보상은 게임 화면 우측 상단의 [E17643FF]초보자 미션[-] 항목 중 [E17643FF]물음표[-]를 선택하면 받을 수 있어.[-]");
                break;
            case eGuideStep.QuestOpenComplete3:
                text.text = Locale.Text("[5D3429FF]그럼 보상을 받고 다음 [E17643FF]초보자 미션[-]을 진행해 볼까?[-]");
                break;
            case eGuideStep.AutoQuest1:
                text.text = Locale.Text("[5D3429FF]이번 [E17643FF]초보자 미션[-]은 퀘스트 완료를 자동화하는거야. 자동화하면 퀘스트가 완료될때마다 [E17643FF]실버[-]를 자동으로 받을 수 있어.");
                break;
            case eGuideStep.AutoQuest2:
                text.text = Locale.Text("[5D3429FF]이번에도 화살표를 따라서 미션을 완료해 볼래?[-]");
                break;
            case eGuideStep.AutoQuestComplete1:
                text.text = Locale.Text("[5D3429FF]좋아~ 어때? 어렵지 않지? 그럼 보상을 받고 다음 [E17643FF]초보자 미션[-]도 마져해볼까?[-]");
                break;
            case eGuideStep.HeroLevelUp1:
                text.text = Locale.Text("[5D3429FF]이번 미션은 [E17643FF]영웅 레벨업[-]이야. 자동 퀘스트를 해놓고 획득하는 [E17643FF]실버[-]로 영웅들을 레벨업 시키는거야.[-]");
                break;
            case eGuideStep.HeroLevelUp2:
                text.text = Locale.Text("[5D3429FF]숙련자가 되기까지는 [E17643FF]퀘스트 레벨업[-]과 [E17643FF]영웅들 레벨업[-]만 잘해도 빨리 성장할 수 있어.[-]");
                break;
            case eGuideStep.HeroLevelUp3:
                text.text = Locale.Text("[5D3429FF]이번에도 화살표를 잘보고 이번 미션을 완료해 볼래?[-]");
                break;
            case eGuideStep.HeroLevelUpComplete1:
                text.text = Locale.Text("[5D3429FF]잘했어~ 이번에도 깔끔하게 미션을 완료했네. 이제 조금은 적응 할 수 있겠지?[-]");
                break;
            case eGuideStep.HeroLevelUpComplete2:
                text.text = Locale.Text("[5D3429FF]혹시라도 설명이 더 필요하면 언제든지 [E17643FF]초보자 미션[-]의 [E17643FF]느낌표[-] 아이콘을 눌러봐. 그럼 내가 자세히 설명해줄께.[-]");
                break;
            case eGuideStep.HeroLevelUpComplete3:
                text.text = Locale.Text("[5D3429FF]그럼 즐거운 시간 되길 바래~ 화이팅![-]");
                break;
            case eGuideStep.StageClear1:
                text.text = Locale.Text("[5D3429FF]30스테이지까지 클리어해야돼. [E17643FF]퀘스트 레벨[-]을 올려서 [E17643FF]실버[-] 획득량을 올리고 획득한 [E17643FF]실버[-]로 [E17643FF]영웅 레벨[-]도 올리는게 좋을거야.[-]");
                break;
            case eGuideStep.StageClear2:
                text.text = Locale.Text("[5D3429FF]그리고 새로운 장비를 획득하면 [E17643FF]인벤토리 메뉴[-]를 통해서 영웅들에게 새 장비를 장착해주는것도 중요해.[-]");
                break;
        }

        // 0.2초 후에 타자 치는 효과 하도록 설정
        Invoke("SetBeginTypeEffect", 0.2f);

        // 타자 치는 효과 준비
        typeEffect.ResetToBeginning();
    }

    // 타자 치는 효과 하도록 설정
    void SetBeginTypeEffect()
    {
        // Only this delayed call opens the gate that lets OnFinishTypeEffect reveal the hand.
        readyToEffect = true;
    }

    // 가이드창 자체를 클릭 시 호출
    public void OnClick_Guide()
    {
        SoundManager.PlayButtonClick();

        // 타자치는 효과가 완료되지 않았을 경우
        if (!finishedTypEffect)
        {
            // Finish jumps the typewriter to the full text, and setting the flag here makes the
            // next click close the dialog.
            typeEffect.Finish();
            finishedTypEffect = true;
        }
        // 타자치는 효과가 완료되었을 경우
        else
        {
            // 창 숨기기
            main.SetActive(false);
            // Clearing the gate stops a late finish callback from showing the hand on a closed
            // dialog.
            readyToEffect = false;

            // 탭모드 및 클릭 방지 제거
            GameManager.Instance.SetPause(false, false);


            // 마지막 단계 아니면 다음 단계 표시해 준다.
            if (currentStep != eGuideStep.QuestOpen2 && currentStep != eGuideStep.QuestOpenComplete3 && currentStep != eGuideStep.AutoQuest2 && currentStep != eGuideStep.AutoQuestComplete1 && currentStep != eGuideStep.HeroLevelUp3 && currentStep != eGuideStep.HeroLevelUpComplete3 && currentStep != eGuideStep.StageClear2)
            {
                // The next step is the enum value one higher, so the enum order must follow the
                // screen order; for example, Welcome1 leads to Welcome2. Show normally pauses the
                // game again, so the unpause above lasts only when the sequence ends here.
                eGuideStep newStep = (eGuideStep)(((int)currentStep) + 1);
                Show(newStep);
            }
            // 마지막 단계이면 가이드 종료
            else
            {
                // Ending the sequence returns click events to the ordinary UI layer that SetFocus
                // had replaced.
                UIManager.Instance.SetUICameraEventMask(eLayerType.UI);
            }
        }
    }

    // 타자 치는 효과가 끝났을 때 호출
    public void OnFinishTypeEffect()
    {
        // Finish signals that arrive before the 0.2 second delay or after the dialog closes are
        // ignored.
        if (!readyToEffect) return;
        hand.SetActive(true);
        finishedTypEffect = true;
    }

    // 가이드 창이 열려있는지 체크
    public bool IsShow()
    {
        if (main == null) return false;
        return main.activeSelf;
    }

    // 타자 치는 효과 완료 여부
    bool    finishedTypEffect = false;
    /// <summary>
    /// Set only by the delayed SetBeginTypeEffect and cleared by Show and on close; it controls
    /// whether the hand may appear.
    /// </summary>
    bool    readyToEffect = false;
}
