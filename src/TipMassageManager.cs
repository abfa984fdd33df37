/*
 * Runs a tip ticker. Init fills two parallel lists, short tip texts and detail texts, then starts
 * a coroutine that shows a random tip, waits, scrolls it off to the left and starts itself again.
 * The first tip appears in place; later ones slide up into place and never repeat the previous
 * tip. Tapping the ticker opens a detail message box for the current index, so both lists must
 * keep the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipMassageManager : SingletonMono_Destroyable<TipMassageManager>, iMessageBox
{
    public UILabel message;
    public AnimationCurve curve;
    public GameObject colliderObject;
    private bool inited;
    private List<string> messageList = new List<string>();
    /// <summary>
    /// Indexed in step with messageList. Each entry starts with the short text, followed by any
    /// extra lines joined with \r\n.
    /// </summary>
    public List<string> messageDetailList = new List<string>();
    /// <summary>
    /// Stays -1 until the first tip is picked.
    /// </summary>
    private int curMessageIndex = -1;
    private float initPosY = -6f;
    private float startPosY = -36.44f;

    public void Init()
    {
        string text = Locale.Text("환생을 하면 영웅 레벨과 퀘스트, 그리고 보유 실버가 초기화 됩니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}\r\n{1}", text, Locale.Text("하지만 이외의 데이터는 그대로 유지되며, 특히 환생 후 얻는 환생 포인트로 영웅을 영구적으로 강화 할 수 있습니다.")));
        text = Locale.Text("축약 단위로 표시되는 값들중 a는 1,000 단위, b는 1,000,000 단위, c는 1,000,000,000 단위등으로 축약되어 표시됩니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}\r\n{1}", text, Locale.Text("예를 들어 10.2a는 10,200, 50.0b는 50,000,000값을 축약해서 나타냅니다.")));
        text = Locale.Text("퀘스트를 통해 실버를 얻고 영웅 레벨업을 시켜 보세요.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}", text));
        // The 30 is formatted into the translated text's {0} slot, so the localised string must
        // keep that placeholder.
        text = string.Format(Locale.Text("환생은 {0} 스테이지 이상에서 무료로 환생 할 수 있습니다."), 30);
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}", text));
        text = Locale.Text("스테이지에서 모든 영웅이 전멸하면 이전 스테이지로 돌아가고 모든 영웅이 부활합니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}", text));
        text = Locale.Text("스테이지에서 죽은 영웅은 다음 스테이지에서 체력 10%를 회복한 상태로 부활합니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}\r\n{1}", text, Locale.Text("부활 시 체력 회복량은 유물 아이템으로 증가시킬 수 있습니다.")));
        text = Locale.Text("환생 시 클리어한 스테이지 레벨에 따라 환생 포인트를 더 많이 얻을 수 있습니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}", text));
        text = Locale.Text("아이템의 종류는 룬 아이템, 장비 아이템, 재료 아이템이 있습니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}\r\n{1}", text, Locale.Text("룬 아이템은 룬 슬롯에 장착하면 모든 영웅에게 효과가 적용되며, 장비 아이템은 영웅별로 장착할 수 있습니다. 그리고 재료 아이템은 영웅 승급, 아이템 제작 및 업그레이드 등에 사용됩니다.")));
        text = Locale.Text("아이템의 등급 순서는 [FFFFFF]C등급[-] → [00FF00]B등급[-] → [FFDB00]A등급[-] → [BD00FF]S등급[-]이 있습니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}\r\n{1}", text, Locale.Text("아이템 등급 업그레이드는 합성 및 승급을 통해 가능합니다.")));
        text = Locale.Text("방어구의 종류는 천, 가죽, 사슬, 판금이 있고 머리, 가슴, 다리, 손, 발 부위별로 착용 가능합니다.");
        this.messageList.Add(text);
        this.messageDetailList.Add(string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}", new object[]
        {
            text,
            Locale.Text("- 마법사, 힐러: 천 계열 방어구 착용 가능"),
            Locale.Text("- 사냥꾼, 버퍼: 천, 가죽 계열 착용 가능"),
            Locale.Text("- 전사, 어쌔신: 천, 가죽, 사슬 계열 착용 가능"),
            Locale.Text("- 탱커, 나이트: 모든 계열 착용 가능")
        }));
        this.ShowNext();
    }

    private void ShowNext()
    {
        base.StartCoroutine(this.coShowNext());
    }

    private IEnumerator coShowNext()
    {
        float startPosX = 0f;
        float endPosX = 0f;
        if (!this.inited)
        {
            // On the first call any tip can be chosen, and it is placed directly at initPosY with
            // no slide.
            this.curMessageIndex = UnityEngine.Random.Range(0, this.messageList.Count);
            this.message.text = this.messageList[this.curMessageIndex];
            // Starts at minus half the label width, clamped to [-348.99, 999]. A width of 400
            // gives -200; a width of 1000 gives -500, clamped to -348.99.
            startPosX = Mathf.Clamp(-this.message.width / 2f, -348.99f, 999f);
            this.message.transform.localPosition = new Vector3(startPosX, this.initPosY, 0f);
        }
        else
        {
            // Draws until the index differs from the current one, so at least two tips are needed
            // for this loop to end.
            while (true)
            {
                int newMessageIndex = UnityEngine.Random.Range(0, this.messageList.Count);
                if (newMessageIndex != this.curMessageIndex)
                {
                    this.curMessageIndex = newMessageIndex;
                    break;
                }
            }
            this.message.text = this.messageList[this.curMessageIndex];
            startPosX = Mathf.Clamp(-this.message.width / 2f, -348.99f, 999f);
            this.message.transform.localPosition = new Vector3(startPosX, this.startPosY, 0f);
            float playTime = 1f;
            float sumTime = 0f;
            // The slide runs for 1 second from y -36.44 to -6, a rise of 30.44 scaled by the
            // curve. For example, v = 0.5 puts the label at -21.22.
            float toPos = this.initPosY - this.startPosY;
            while (true)
            {
                // Uses the game's delta time rather than Unity's. The clamp makes the last step
                // land exactly on playTime, and the check after the yield lets that final frame
                // draw before the loop breaks.
                sumTime = Mathf.Clamp(sumTime + SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(false), 0f, playTime);
                float v = this.curve.Evaluate(sumTime / playTime);
                Vector3 pos = this.message.transform.localPosition;
                pos.y = this.startPosY + toPos * v;
                this.message.transform.localPosition = pos;
                yield return null;
                if (sumTime == playTime)
                {
                    break;
                }
            }
        }
        this.inited = true;
        // Holds the tip in place before it starts scrolling.
        yield return new WaitForSeconds(2f);
        float sumTime2 = 0f;
        while (true)
        {
            // Scrolls left at 50 units per second from startPosX.
            sumTime2 += SingletonMono_Destroyable<GameManager>.Instance.GetDeltaTime(false);
            float v2 = -sumTime2 * 50f;
            Vector3 pos2 = this.message.transform.localPosition;
            pos2.x = startPosX + v2;
            this.message.transform.localPosition = pos2;
            yield return null;
            // Stops once the collider object's x is more than 20 units past the left half of the
            // screen width; on a 1080-pixel-wide screen that is below -560.
            if (this.colliderObject.transform.localPosition.x < -((float)Screen.width / 2f + 20f))
            {
                break;
            }
        }
        // The next tip waits while any message box is open. ShowNext then starts a fresh coroutine
        // and this one ends.
        while (SingletonMono_Destroyable<MessageBoxManager>.Instance.IsActiveMessageBox())
        {
            yield return null;
        }
        this.ShowNext();
        yield break;
    }

    public void OnClick_Item()
    {
        // Ignored while the character inventory or the hero team-management UI is open.
        if (SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
        {
            return;
        }
        if (SingletonMono_Destroyable<HeroUI>.Instance.IsShowTeamManagementUI())
        {
            return;
        }
        SoundManager.PlayButtonClick();
        SingletonMono_Destroyable<MessageBoxManager>.Instance.Show(this, eMessageBoxType.TipDetailInfo, this.curMessageIndex);
    }

    /// <summary>
    /// Empty: the tip detail box needs no result handling here.
    /// </summary>
    public void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go)
    {
    }
}
