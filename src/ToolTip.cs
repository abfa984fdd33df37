/*
 * Shows a short tooltip or a larger titled window next to a pivot UI object and hides it after a
 * timeout. Every Show path sets the text, resets sumTime and starts coSetPos, which places and
 * reveals the object a frame later. Update counts up to sustainTime (5 seconds for short tooltips,
 * 15 for windows) and then calls Hide, which turns both objects off.
 */
using System.Collections;
using System.Collections.Generic;
using Server1;
using UnityEngine;
public class ToolTip : SingletonMono_Destroyable<ToolTip>
{
	public GameObject tooltipObject;
	public UILabel text;
	public UISprite frame;

	public GameObject windowObject;
	public UILabel windowTitle;
	public UILabel windowText;

	/// <summary>
	/// For items, the asset's quality is set on the ItemInfo from ItemData and SetData runs before
	/// the text is built; other assets show one line with the asset name, formatted amount and
	/// unit.
	/// </summary>
	public void Show(Server1.AssetInfoClass asset, UISprite sprite, ePosDirection posDirection = ePosDirection.Auto)
	{
		isShow = true;
		if (asset.assetType == eAssetType.Item) {
			ItemInfo item = Singleton<ItemData>.Instance.GetItem(asset.itemID);
			item.itemQuality = asset.itemQuility;
			item.SetData();
			Show(item, sprite.gameObject, posDirection);
		} else {
			Show(sprite.gameObject, string.Format ("{0} {1}{2}", Util.GetAssetString(asset.assetType), asset.amount.ToNumberFormat (), Util.GetAssetAmountString(asset.assetType)), posDirection);
		}
	}


	/// <summary>
	/// A single equipment item lists each stat it has among the first 14 stat types, one per line
	/// with the value in green BBCode. Stacks show the name and count instead, and a non-empty
	/// shortTooltip is appended in sub tags.
	/// </summary>
	public void Show(ItemInfo item, GameObject pivotObject, ePosDirection posDirection = ePosDirection.Center)
	{
		string tooltip = string.Empty;
		if ((int)item.count == 1) {
			if (item.IsEquipmentItem ()) {
				string str = string.Empty;
				bool appended = false;
				for (int i = 0; i < 14; i++) {
					eStatType statType = (eStatType)i;
					if (!item.IsExistStat (statType))
						continue;
					if (appended) {
						str += string.Format ("\r\n");
					}
					appended = true;
					str += string.Format ("{0}: [00FF00]{1}[-]", Util.GetStatName (statType, item.itemID), Singleton<StatData>.Instance.GetStatString (statType, item, true));
				}
				tooltip = string.Format ("{0}\r\n{1}", item.GetItemNameBBCode (), str);
			} else {
				tooltip = string.Format ("{0}", item.GetItemNameBBCode ());
			}
		} else {
			tooltip = string.Format("{0} {1}개", item.GetItemNameBBCode(), item.count);
		}
		if(item.shortTooltip != string.Empty)
			tooltip = string.Format("{0}\r\n[sub]{1}[/sub]", tooltip, item.shortTooltip);
		Show(pivotObject, tooltip, posDirection);
	}

	public void Show(GameObject pivotObject, string text, ePosDirection posDirection = ePosDirection.Auto)
	{
        
		Util.SetToCurrentLayer(gameObject.transform);

        isShow = true;
		sumTime = 0;
        sustainTime = 5;
        this.text.text = text;
		StartCoroutine(coSetPos(tooltipObject, pivotObject, posDirection));
	}

    public void ShowWindowToolTip(GameObject pivotObject, string title, string text, ePosDirection posDirection = ePosDirection.Auto, float offsetX = 0, float offsetY = 0)
    {
        isShow = true;

        Util.SetToCurrentLayer(gameObject.transform);
        sumTime = 0;
        sustainTime = 15;
        windowTitle.text = title;
        windowText.text = text;
        windowTitle.width = windowText.width;
        StartCoroutine(coSetPos(windowObject, pivotObject, posDirection, offsetX, offsetY));
    }

	/// <summary>
	/// Waits one frame, then treats Auto as Center and moves the object off the pivot by 5% of
	/// screen height. E.g., on a 1000-pixel screen a pivot at y 150 (ratio 0.15, in the bottom 20%)
	/// moves up to 200, while higher pivots move down by 50 for Center.
	/// </summary>
	IEnumerator coSetPos(GameObject tooltipObject, GameObject pivotObject, ePosDirection posDirection = ePosDirection.Auto, float offsetX = 0f, float offsetY = 0f)
	{
		yield return null;
		if(posDirection == ePosDirection.Auto)
			posDirection = ePosDirection.Center;

		tooltipObject.gameObject.SetActive (false);
		Vector3 pos = pivotObject.transform.position;
		Vector3 scrPos = SingletonMono_Destroyable<UIManager>.Instance.uiCamera.WorldToScreenPoint (pos);
		float heightRatio = scrPos.y / Screen.height;
        if(posDirection == ePosDirection.Center)
        {
            if (heightRatio < 0.2f)
            {
                scrPos.y = scrPos.y + Screen.height * 0.05f;
            }
            else 
            {
                scrPos.y = scrPos.y - Screen.height * 0.05f;
            }
					
            Vector3 worldPos = SingletonMono_Destroyable<UIManager>.Instance.uiCamera.ScreenToWorldPoint(scrPos);
            worldPos.x += offsetX;
            worldPos.y += offsetY;
            tooltipObject.transform.position = worldPos;
        }
        else
        {
            if (heightRatio < 0.2f)
            {
                scrPos.y = scrPos.y + Screen.height * 0.05f;
            }
            Vector3 worldPos = SingletonMono_Destroyable<UIManager>.Instance.uiCamera.ScreenToWorldPoint(scrPos);
            tooltipObject.transform.position = worldPos;
            // Left and Right wait one more frame after placing, then shift local x by the short
            // tooltip frame's width divided by 1.5; e.g., a width of 300 moves it 200 units.
            yield return null;

            Vector3 localPos = tooltipObject.transform.localPosition;
            if (posDirection == ePosDirection.Left)
            {
                localPos.x = localPos.x - frame.width / 1.5f;
            }
            else 
            {
                localPos.x = localPos.x + frame.width / 1.5f;
            }

            localPos.x += offsetX;
            localPos.y += offsetY;
            tooltipObject.transform.localPosition = localPos;
        }
        
        if(LoadSceneManager.Instance.sceneToLoad == eSCENE.Game)
		{
		}

        tooltipObject.gameObject.SetActive (true);
		
        yield return null;
	}
    

    private float sustainTime = 5;

	bool isShow = false;
	float sumTime = 0;
	/// <summary>
	/// The timer runs only while isShow is set, so a hidden tooltip stops counting.
	/// </summary>
	void Update()
	{
		if(!isShow) return;
		if (sumTime < sustainTime) {
			sumTime += Time.deltaTime;
		} else {
			Hide ();
		}
	}

	public void Hide()
	{
		isShow = false;
		tooltipObject.gameObject.SetActive (false);
		windowObject.gameObject.SetActive (false);
	}

	public void OnClick_Hide()
	{
		Hide ();
	}
}
