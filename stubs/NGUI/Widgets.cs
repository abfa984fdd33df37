// Stand-in for NGUI: widgets (UIWidget, UILabel, UISprite), UIAtlas and UIRoot; they hold their values.
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    int w = 100, h = 100;
    public virtual int width { get => w; set => w = value; }
    public virtual int height { get => h; set => h = value; }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeFreely }
    string t = "";
    public string text { get => t; set => t = value ?? ""; }
    public int fontSize = 18, spacingX;
    public Font trueTypeFont;
    public Color gradientTop = Color.white, gradientBottom = Color.white;
    public Overflow overflowMethod;

    // Printed size: fontSize/2 per narrow character, fontSize per wide (CJK, Hangul) one, fontSize per line; BBCode tags take no room.
    public Vector2 printedSize
    {
        get
        {
            float x = 0f;
            string[] lines = Regex.Replace(t, @"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[a-z]{1,3})\]", "").Split('\n');
            foreach (string line in lines)
            {
                float lw = 0f;
                foreach (char c in line) lw += c >= '\u1100' ? fontSize : fontSize / 2f;
                x = System.Math.Max(x, lw);
            }
            return new Vector2(x, lines.Length * fontSize);
        }
    }

    public override int width { get => overflowMethod == Overflow.ResizeFreely ? Mathf.CeilToInt(printedSize.x) : base.width; set => base.width = value; }
    public override int height { get => overflowMethod == Overflow.ResizeFreely ? Mathf.CeilToInt(printedSize.y) : base.height; set => base.height = value; }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
    public float fillAmount = 1f;
    /// <summary>
    /// This is empty here, so sprite sizes stay as they were set; NGUI's MakePixelPerfect resizes
    /// the sprite to the pixel size of its atlas image.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component => go.GetComponentInParent<T>();
}
