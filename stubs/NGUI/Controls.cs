// Stand-in for NGUI: input controls (UIButton, UIInput, UIToggle, UIProgressBar, UISlider), UICamera and TypewriterEffect; they hold their values.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite = "";
    public Color defaultColor = Color.white;
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string v = "";
    // The value is mirrored into the label, as the input shows what was typed.
    public string value { get => v; set { v = value ?? ""; if (label != null) label.text = v; } }
}

public class UIToggle : MonoBehaviour
{
    // The toggle whose value was set last.
    public static UIToggle current;
    bool v;
    public bool value { get => v; set { v = value; current = this; } }
}

public class UIProgressBar : MonoBehaviour
{
    float v;
    public float value { get => v; set => v = Mathf.Clamp01(value); }
}

public class UISlider : UIProgressBar { }

public class UICamera : MonoBehaviour
{
    public LayerMask eventReceiverMask = -1;
}

// The whole text shows at once, so there is nothing to reset or finish.
public class TypewriterEffect : MonoBehaviour
{
    public void ResetToBeginning() { }
    public void Finish() { }
}
