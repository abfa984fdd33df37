/*
 * Pages through the tip texts in TipMassageManager's messageDetailList one at a time with prev and
 * next buttons, while curIndex remembers which entry is shown.
 */
using UnityEngine;
using Server1;

public class TipDetailInfo : MonoBehaviour {
	public UILabel message;
	public UILabel ok;
	public UIButton prev;
	public UIButton next;
	int curIndex;
	public void Show(int index)
	{
		ok.text = Locale.Text("확인");
		SetText(index);
	}

	/// <summary>
	/// Disables prev on the first entry and next on the last; the index itself is never clamped, so
	/// it must be a valid position.
	/// </summary>
	void SetText(int index)
	{
		curIndex = index;
		prev.isEnabled = true;
		next.isEnabled = true;
		if(index == 0)
			prev.isEnabled = false;
		if(index == SingletonMono_Destroyable<TipMassageManager>.Instance.messageDetailList.Count-1)
			next.isEnabled = false;
		message.text = SingletonMono_Destroyable<TipMassageManager>.Instance.messageDetailList[index];
	}

	public void OnClick_Prev()
	{
		SoundManager.PlayButtonClick();
		SetText(curIndex-1);
	}

	public void OnClick_Next()
	{
		SoundManager.PlayButtonClick();
		SetText(curIndex+1);
	}
}
