/*
 * Plays a two-second progress bar for one item reinforcement attempt, then rolls and shows the
 * outcome. Show pauses the game, hides the result and button, and starts the coroutine. When the
 * bar is full, the coroutine compares the success percentage with a random roll. On success it
 * raises the reinforce level and refreshes the item slot and inventory view. In both cases it
 * reports the attempt to the server, completes the reinforce mission if that mission is current,
 * and saves. The server callback ignores the reply.
 */
using System.Collections;
using Server1;
using UnityEngine;

public class ReinforceProgress : MonoBehaviour, iWWWResult
{
    public UILabel title;
    public UIProgressBar progress;
    public UILabel result;
    public GameObject button;
    public UILabel buttonLabel;

    public void Show(ItemInfo item, float successRate)
    {
        GameManager.Instance.SetPause(true);

        this.buttonLabel.text = Locale.Text("확인");

        this.progress.value = 0.0f;
        this.progress.gameObject.SetActive(true);
        this.result.gameObject.SetActive(false);
        this.button.SetActive(false);

        StartCoroutine(this.coUpdateProgress(item, successRate));
    }

    IEnumerator coUpdateProgress(ItemInfo item, float successPercentage)
    {
        float aniTime = 2.0f;
        float sumTime = 0.0f;

        while (true)
        {
            // Clamping makes sumTime land exactly on 2.0, so the equality test below can end the
            // loop, and the bar's last value is exactly 1.
            sumTime = Mathf.Clamp(sumTime + Time.deltaTime, 0.0f, aniTime);

            this.progress.value = sumTime / aniTime;

            yield return null;

            // The test comes after the yield, so the full bar is drawn for one frame before the
            // result appears.
            if (aniTime == sumTime)
            {
                break;
            }
        }

        this.progress.gameObject.SetActive(false);
        this.result.gameObject.SetActive(true);
        this.button.SetActive(true);

        eEventResult reinforceResult = eEventResult.None;

        // The integer Random.Range returns 0 to 99. A successPercentage of 30 succeeds on rolls 0
        // through 30, which is 31 of 100 values. A value of 99 or more always succeeds, and any
        // negative value always fails.
        if (successPercentage >= Random.Range(0, 100))
        {
            item.reinforceLevel++;
            item.SetData();

            item.itemSlot.UpdateInfo();

            InventoryUI.Instance.UpdateItemInfo();

            this.result.text = Locale.Text("아이템 강화가 성공했습니다.");

            reinforceResult = eEventResult.ReinforceSuccess;
        }
        else
        {
            this.result.text = Locale.Text("아이템 강화가 실패했습니다.");

            reinforceResult = eEventResult.ReinforceFail;
        }

        EventInfoClass eventInfo = new EventInfoClass();

        eventInfo.userID = DataManager.Instance.GetUserID();
        eventInfo.eventType = eEventType.Reinforce;
        // The level sent is the level after the attempt; it was raised only on success.
        eventInfo.eventValue = (int)item.reinforceLevel;
        eventInfo.itemID = item.itemID;
        eventInfo.itemQuality = item.itemQuality;
        eventInfo.eventResult = reinforceResult;

        WWWManager.Instance.CallServerAPI(this, eServerAPIType.SendEventInfo, eventInfo.ToJson());

        if (MissionManager.Instance.GetCurrentMissionID() == eMissionID.ItemReinforce)
        {
            SelectArrow.Instance.DoHide();
            MissionManager.Instance.SetCompleteCurrentMission(true);
        }
        
        DataManager.Instance.ForceSaveData();
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
    }
}
