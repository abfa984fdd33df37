/*
 * Dialog for inventory sort options, backed by a bool array indexed by eItemSortOption. The two
 * order directions flip together, and only one of the four criteria can be chosen at a time. Show
 * sets the six labels, loads the saved array and starts a coroutine that clears the toggles, then
 * applies the saved values on the next frame. Clicking a toggle edits the array and mirrors it
 * back onto the toggles. Save reads the toggles, stores the values, re-sorts the inventory and
 * closes the message box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemSortOption : MonoBehaviour
{
    public UILabel          title;
    public UILabel[]        optionLabel;
    public UIToggle[]       optionToggle;
    public UILabel          ok;
    
    /// <summary>
    /// Assigned in Show, so OnClick_Toggle and OnClick_Save depend on Show having run first.
    /// </summary>
    private bool[]          options;
    
    public void Show()
    {
        gameObject.SetActive(true);
        
        Util.SetTitleFont(title);
        
        title.text              = Locale.Text("아이템 정렬 옵션");
        optionLabel[0].text     = Locale.Text("내림차순");
        optionLabel[1].text     = Locale.Text("올림차순");
        optionLabel[2].text     = Locale.Text("아이템 종류");
        optionLabel[3].text     = Locale.Text("품질 등급");
        optionLabel[4].text     = Locale.Text("강화 레벨");
        optionLabel[5].text     = Locale.Text("잠금 설정");
        ok.text                 = Locale.Text("설정");
        
        // 기존에 저장했던 옵션을 토글에 반영
        options = Singleton<DataManager>.Instance.GetItemSortOption();
        Reset();
    }
    
    private void Reset()
    {
        StartCoroutine(coReset());
    }
    
    private IEnumerator coReset()
    {
        for(int i=0; i<(int)eItemSortOption.Max; i++)
        {
            optionToggle[i].value = false;
        }
        
        // The saved values are applied one frame after every toggle has been set to false.
        yield return null;
        
        UpdateToggles();
        
        yield return null;
    }
    
    private void UpdateToggles()
    {
        for(int i=0; i<(int)eItemSortOption.Max; i++)
        {
            optionToggle[i].value = options[i];
        }
    }
    
    public void OnClick_Save()
    {
        for(int i=0; i<(int)eItemSortOption.Max; i++)
        {
            // What gets saved comes from the toggles' current values, which UpdateToggles keeps
            // equal to the array after each click.
            options[i] = optionToggle[i].value;
        }
        Singleton<DataManager>.Instance.SaveItemSortOption(options);
        InventoryManager.Instance.Sort();
        MessageBoxManager.Instance.OnClick_Close();
    }
    
    public void OnClick_Toggle(GameObject toggle)
    {
        // Each toggle's GameObject must be named with its integer option index. int.Parse throws
        // if the name is not a number.
        int selectedIndex = int.Parse(toggle.name);
        
        switch((eItemSortOption)selectedIndex)
        {
        case eItemSortOption.OrderByDesc:   // 내림차순
        case eItemSortOption.OrderByAsc:    // 올림차순
            // Both directions are flipped whichever one is clicked. For example, descending true
            // and ascending false becomes false and true, so one direction stays on as long as
            // they start out opposite.
            options[(int)eItemSortOption.OrderByDesc] = !options[(int)eItemSortOption.OrderByDesc];
            options[(int)eItemSortOption.OrderByAsc]  = !options[(int)eItemSortOption.OrderByAsc];
            break;
        case eItemSortOption.OptionItemType:        // 아이템 종류
        case eItemSortOption.OptionItemQuality:     // 품질 등급
        case eItemSortOption.OptionItemReinforceLevel: // 강화 레벨
        case eItemSortOption.OptionItemLock:        // 잠금 설정
            // Clears every criterion from OptionItemType up to Max and then sets the clicked one.
            // Clicking the criterion that is already chosen leaves it on instead of turning it
            // off.
            for(int i=(int)eItemSortOption.OptionItemType; i<(int)eItemSortOption.Max; i++)
            {
                options[i] = false;
            }
            options[selectedIndex] = true;
            break;
        }
        
        UpdateToggles();
    }
}
