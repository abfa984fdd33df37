/*
 * Mail list window. Show resets the window to its empty state, clears the grid and schedules
 * AddItem 0.1 seconds later. AddItem creates one MailBoxItem per mail in the user data and passes
 * this window in, so each row can call UpdateInfo after it is claimed. UpdateInfo shows the
 * empty-mail label or enables Get All according to the current mail count. Get All triggers every
 * visible row's claim.
 */
using System.Collections.Generic;
using UnityEngine;
using Server1;
using CodeStage.AntiCheat.ObscuredTypes;

public class MailBox : MonoBehaviour, iWWWResult
{
    public UIPanel          panel;
    public UIGrid           grid;
    public UILabel          title;
    public UIButton         buttonGetAll;
    public UILabel          buttonGetAllLabel;
    public UILabel          info;
    
    private SpringPanel     springPanel;
    
    public void Show()
    {
        panel.depth = GetComponent<UIPanel>().depth + 1;
        
        // Get All stays disabled and the empty label stays shown until UpdateInfo, run from
        // AddItem, finds at least one mail.
        buttonGetAll.isEnabled = false;
        info.gameObject.SetActive(true);
        info.text = Locale.Text("받은 메일이 없습니다.");
    
        Util.SetTitleFont(title);
        title.text = Locale.Text("메일 박스");
        
        // 강제로 비워줌
        Util.DestroyChild(grid.gameObject);
        Invoke("AddItem", 0.1f);
    }
    
    // 메일 박스 아이템 목록 만들기
    public void AddItem()
    {
        UpdateInfo();
        
        List<MailInfo> mailList = Singleton<DataManager>.Instance.userData.GetMailList();
        for(int i=0; i<mailList.Count; i++)
        {
            GameObject itemBox = Util.CreateGameObject(eGamePrefabType.UI, "MailBoxItem");
            itemBox.transform.SetParent(grid.transform);
            itemBox.transform.localScale = Vector3.one;
            itemBox.transform.localPosition = Vector3.zero;
            MailBoxItem mailBoxItem = itemBox.GetComponent<MailBoxItem>();
            mailBoxItem.Init(this, mailList[i]);
        }
        
        ResetView();
    }
    
    public void UpdateInfo()
    {
        // Re-lays out the grid, since this is also called after a row hides itself on claim.
        grid.Reposition();
        
        // 받은 메일 개수에 따라
        if(Singleton<DataManager>.Instance.userData.GetMailList().Count > 0)
        {
            info.gameObject.SetActive(false);
            buttonGetAll.isEnabled = true;
        }else
        {
            info.gameObject.SetActive(true);
            buttonGetAll.isEnabled = false;
        }
    }


    private void ResetView()
    {
        grid.Reposition();
        
        // 패널 스크롤 초기화
        panel.transform.localPosition = new Vector3(0, -173.5f, 0);
        panel.clipOffset = new Vector2(0f, 0f);
    
        if (springPanel == null)
        {
            springPanel = this.panel.transform.GetComponent<SpringPanel>();
        }
        
        if (springPanel != null)
        {
            springPanel.StopAllCoroutines();
            springPanel.target = panel.transform.localPosition;
        }
    }
    
    public void OnClick_GetAll()
    {
        SoundManager.PlayButtonClick();
        // GetComponentsInChildren without includeInactive returns only active rows, so rows that
        // were already claimed and hidden are skipped.
        foreach (MailBoxItem row in grid.GetComponentsInChildren<MailBoxItem>()) row.OnClick_Get();
        UpdateInfo();
    }
    
    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
    }
}
