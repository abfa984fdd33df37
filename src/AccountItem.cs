/*
 * Shows one account in a list with its portrait, nickname and heroes, and asks the server to move
 * this device to that account. Init fills the widgets, empties the hero grid and schedules
 * SetHero, which rebuilds the grid from the account's character JSON. OnClick_Change sends a
 * ChangeDevice request, and WWWManager reports back through OnResult.
 */
using UnityEngine;
using JsonFx.Json;
using ExtensionMethod;
using Server1;

public class AccountItem : MonoBehaviour, iWWWResult
{
    public UISprite portrait;
    public UILabel nickName;
    public UIGrid grid;
    public UILabel button;
    
    /// <summary>
    /// Set by Init and read by SetHero and OnClick_Change, so Init must run before either of them.
    /// </summary>
    Server1.AccountInfoClass account;

    public void Init(Server1.AccountInfoClass account)
    {
        this.account = account;
        
        portrait.spriteName = Util.GetPortrait(account.portrait);
        
        nickName.text = account.nickname;
        
        button.text =  Locale.Text("변경");
        
        
        Util.DestroyChild(this.grid.gameObject, true);
        
        // SetHero runs 0.1 s later through a by-name Invoke, after Init has returned.
        Invoke("SetHero", 0.1f);
    }
    
    void SetHero()
    {
        UserCharacterInfoClass[] characterInfo = JsonReader.Deserialize< UserCharacterInfoClass[] >(account.userCharacterData);
        for(int i = 0; i < characterInfo.Length; i++)
        {
            // Characters with allPosition 0 get no icon, and each HeroIcon receives only the
            // unitID.
            if(characterInfo[i].allPosition == 0)
                continue;

            UserCharacterInfo userCharacter = new UserCharacterInfo();
            userCharacter.unitID = characterInfo[i].unitID;
            
            GameObject childGo = Util.CreateGameObject(eGamePrefabType.UI, "HeroIcon");
            childGo.transform.parent = this.grid.transform;
            childGo.transform.localScale = new Vector3(1, 1, 1);
            childGo.transform.localPosition = Vector3.zero;
        
            HeroIcon heroIcon = childGo.GetComponent< HeroIcon >();
            heroIcon.Init(userCharacter);
        }

        this.grid.Reposition();
    }
    
    public void OnClick_Change()
    {
        SoundManager.PlayButtonClick();
        
        RequestChangeDeviceClass request = new RequestChangeDeviceClass();
        request.userID = DataManager.Instance.GetUserID();
        request.changeID = account.userID;
        
        WWWManager.Instance.CallServerAPI(this, eServerAPIType.ChangeDevice, request.ToJson());
    }
    
    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if(apiType == eServerAPIType.ChangeDevice)
        {
            // OK only means no transport error; the reply body is not read, so an empty reply also
            // counts.
            if(result == eServerResult.OK)
            {
                SystemPopupManager.Instance.Show(eSystemPopupType.NeedToReLogin);
            }
            else
            {
                SystemPopupManager.Instance.Show(eSystemPopupType.ErrorConnectToServer);
            }
        }
    }
}
