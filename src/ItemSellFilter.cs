/*
 * Edits seven sell-filter flags: three for item kind and four for quality, C through S. Show loads
 * the flags from DataManager and pushes them onto the toggles. OnClick_Toggle keeps options in
 * step with each toggle click. OnClick_Save copies the toggle states back, saves them through
 * DataManager and confirms the open message box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSellFilter : MonoBehaviour
{
	public UILabel			title;
	public UILabel[]		groupTitle;
	public UILabel[]		optionLabel;
	public UIToggle[]		optionToggle;
	public UILabel			ok;

	/// <summary>
	/// Each value indexes options and optionToggle, and Max is their count, seven, so both arrays
	/// need at least seven entries.
	/// </summary>
	enum eItemSellOption
	{
		Rune,		// 룬
		Equip,		// 장비
		Etc,		// 기타
		QualityC,	// C 등급
		QualityB,	// B 등급
		QualityA,	// A 등급
		QualityS,	// S 등급

		Max
	}

	bool[] options;

	public void Show()
	{
		this.gameObject.SetActive(true);

		Util.SetTitleFont(title);

		title.text				= Locale.Text("아이템 분해 필터 설정");
		groupTitle[0].text		= Locale.Text("아이템 종류");
		groupTitle[1].text		= Locale.Text("아이템 품질");

		optionLabel[0].text		= Locale.Text("룬");
		optionLabel[1].text		= Locale.Text("장비");
		optionLabel[2].text		= Locale.Text("기타");
		optionLabel[3].text		= Locale.Text("C 등급");
		optionLabel[4].text		= Locale.Text("B 등급");
		optionLabel[5].text		= Locale.Text("A 등급");
		optionLabel[6].text		= Locale.Text("S 등급");

		ok.text					= Locale.Text("적용");

		options = DataManager.Instance.GetItemSellOption();
		Reset();
	}

	void Reset()
	{
		StartCoroutine(coReset());
	}

	/// <summary>
	/// Every toggle is cleared first, and the saved values are applied one frame later.
	/// </summary>
	IEnumerator coReset()
	{
		for ( int i = 0; i < (int)eItemSellOption.Max; i++ )
		{
			optionToggle[i].value = false;
		}

		yield return null;

		UpdateToggles();

		yield return null;
	}

	void UpdateToggles()
	{
		for ( int i = 0; i < (int)eItemSellOption.Max; i++ )
		{
			optionToggle[i].value = options[i];
		}
	}

	public void OnClick_Save()
	{
		for ( int i = 0; i < (int)eItemSellOption.Max; i++ )
		{
			// Saving reads the toggles themselves, not the options array, so the toggle states are
			// what gets stored.
			options[i] = optionToggle[i].value;
		}

		DataManager.Instance.SaveItemSellOption( options );
		MessageBoxManager.Instance.OnClick_Confirm();
	}

	public void OnClick_Toggle( GameObject toggle )
	{
		// Toggles are matched by GameObject name, and an unknown name leaves options unchanged.
		// UIToggle.current is the toggle whose change raised this call.
		switch ( toggle.name )
		{
		case "Toggle_Rune":	options[(int)eItemSellOption.Rune] = UIToggle.current.value;		break;
		case "Toggle_Equip":	options[(int)eItemSellOption.Equip] = UIToggle.current.value;	break;
		case "Toggle_Etc":	options[(int)eItemSellOption.Etc] = UIToggle.current.value;			break;
		case "Toggle_C":	options[(int)eItemSellOption.QualityC] = UIToggle.current.value;		break;
		case "Toggle_B":	options[(int)eItemSellOption.QualityB] = UIToggle.current.value;		break;
		case "Toggle_A":	options[(int)eItemSellOption.QualityA] = UIToggle.current.value;		break;
		case "Toggle_S":	options[(int)eItemSellOption.QualityS] = UIToggle.current.value;		break;
		}
	}
}
