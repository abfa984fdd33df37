/*
 * Builds one settings row made of either choice buttons or a slider. OptionItem.InitButton labels
 * its buttons and selects the one at the stored option value. Clicking a button routes through its
 * parent so only one stays selected, and Apply writes the selected index or the slider value back
 * to GameOption.
 */
using UnityEngine;
using Server1;

public class OptionButton : MonoBehaviour {

	public UILabel label;
	public UISprite frame;

	bool selected;
	iOptionButton parent;

	public void Init (iOptionButton parent, string title){
		this.parent = parent;
		label.text = title;
		SetSelect(false);
	}
	/// <summary>
	/// selected is the state Apply reads; the frame color chosen here is also copied to the
	/// button's defaultColor so it returns to that color after hover or press.
	/// </summary>
	public void SetSelect (bool select){
		selected = select;
		//선택할때만 별도 색들을 적용한다.
		if (select) {
			label.color = Util.ToColor(255, 235, 171);
			frame.color = Color.white;
		}else {
			label.color = Util.ToColor(255, 235, 171, 120);
			frame.color = Util.ToColor(163, 163, 163);
		}

		//Normal Color는 어차피 눌렸을때는 별 신경 안 쓰일 것 같으니 그대로 놔 둔다.
		frame.GetComponent<UIButton>().defaultColor = frame.color;
	}
	public bool IsSelected (){
		return selected;
	}

	public void OnClick_Item (){
		parent.SetSelect(this);
	}
}

public class OptionItem : MonoBehaviour, iOptionButton {

	public OptionButton[] optionButton;
	public UISlider slider;


	public UILabel title;
	eOptionType optionType;
	eOptionControl optionControl;

	public void InitButton(eOptionType optionType, string title, string[] optionTitle){
		this.title.text = title;
		this.optionType = optionType;
		optionControl = eOptionControl.Button;
		// optionTitle must not be longer than optionButton, and the stored option value must be a
		// valid button index.
		for (int i = 0; i < optionTitle.Length; i++) {
			optionButton[i].Init(this, optionTitle[i]);
		}

		//현재 선택된 값을 선택 되도록 하자.
		optionButton[GameOption.GetOptionValue(optionType)].SetSelect(true);
	}
	public void InitSlider(eOptionType optionType, string title){
		this.title.text = title;
		this.optionType = optionType;
		optionControl = eOptionControl.Slider;
		slider.value = GameOption.GetOptionSliderValue(optionType);
	}
	public void SetSelect (OptionButton button){
		for (int i = 0; i < optionButton.Length; i++) {
			optionButton[i].SetSelect(false);
		}
		button.SetSelect(true);
	}
	public void Apply (){
		switch (optionControl) {
		case eOptionControl.Button:
			int optionValue = 0;
			// The first selected button's index is stored, e.g. B selected among A, B, C stores 1;
			// with none selected it stores 0.
			for (int i = 0; i < optionButton.Length; i++) {
				if (optionButton[i].IsSelected()){
					optionValue = i;
					break;
				}
			}
			GameOption.SetOptionValue(optionType, optionValue);
			break;
		case eOptionControl.Slider:
			GameOption.SetOptionValue(optionType, slider.value);
			break;
		}
	}
}
