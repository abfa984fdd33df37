/*
 * A singleton guide arrow that follows a target object and bobs up and down. DoShow stores the
 * target, sets the panel depth and a label font for the language, resets the animation, and turns
 * the arrow on. Each frame, Update places it 50 units above the target. It plays the curve forward
 * and then backward in 0.4-second halves, lifting the icon by up to 20 units and scaling the label
 * by up to 10 percent. DoHide turns the arrow off and drops the target.
 */
using UnityEngine;

public class SelectArrow : SingletonMono_Destroyable<SelectArrow>
{
    public UIPanel panel;
    public GameObject arrow;
    public UILabel touch;
    public GameObject icon;
    public AnimationCurve curve;

    private const float ANI_TIME = 0.4f;

    private bool inverse = false;
    private float sumTime = 0;
    private float v = 0;
    private GameObject pivot;

    public void DoShow(GameObject pivot, int depth = 300)
    {
        // 부모
        this.pivot = pivot;

        this.panel.depth = depth;

        // English uses the combat text font; every other language uses the default bold font.
        if (DataManager.GetSystemLanguage() == SystemLanguage.English)
        {
            this.touch.trueTypeFont = UIManager.Instance.combatTextFont;
        }
        else
        {
            this.touch.trueTypeFont = UIManager.Instance.defaultBoldFont;
        }
        
        this.touch.text = Locale.Text("터치");

        this.sumTime = 0.0f;
        this.inverse = false;

        // UpdatePos
        UpdatePos();

        // 아이콘 로컬 포지션
        this.icon.transform.localPosition = Vector3.zero;
        
        // 타이틀(터치) 스케일 업
        this.touch.transform.localScale = Vector3.one;

        // 스프라이트 켜기
        this.arrow.SetActive(true);
    }

    void UpdatePos()
    {
        // When the arrow is hidden or has no target, it stays wherever it was last placed.
        if (this.arrow.activeSelf == false)
            return;

        if (this.pivot == null)
            return;

        this.gameObject.transform.position = this.pivot.transform.position;
        // The world position is copied first, then 50 units are added upward in the parent's local
        // space.
        this.gameObject.transform.localPosition += new Vector3(0.0f, 50.0f, 0.0f);
    }

	/// <summary>
	/// The animation keeps running while the arrow is hidden, because only UpdatePos checks
	/// activeSelf.
	/// </summary>
	new void Update()
    {
        UpdatePos();

        this.sumTime = Mathf.Clamp(this.sumTime + Time.deltaTime, 0, ANI_TIME);

        if (this.inverse == false)
        {
            // With sumTime 0.2, both halves evaluate the curve at 0.5. If the curve gives 1 at
            // some point, the icon rises 20 units and the label scale reaches 1.1.
            this.v = this.curve.Evaluate(this.sumTime / ANI_TIME);
        }
        else
        {
            this.v = this.curve.Evaluate((ANI_TIME - this.sumTime) / ANI_TIME);
        }

        this.icon.transform.localPosition = new Vector3(0.0f, this.v * 20.0f, 0.0f);

        float scale = 1.0f + this.v * 0.1f;

        this.touch.transform.localScale = new Vector3(scale, scale, scale);

        // Each switch resets the timer, so one full forward-and-back cycle takes 0.8 seconds.
        if (this.sumTime >= ANI_TIME)
        {
            this.inverse = !this.inverse;
            this.sumTime = 0;
        }
	}

    public void DoHide()
    {
        this.arrow.SetActive(false);
        this.pivot = null;
    }
}
