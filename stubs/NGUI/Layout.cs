// Stand-in for NGUI: panels and layout (UIPanel, UIGrid, UIScrollView, UIDragScrollView, SpringPanel, TweenPosition).
using UnityEngine;

/// <summary>
/// Unlike NGUI, whose tweeners also offer looping and ping-pong styles, start delays and finish
/// callbacks, this stub's TweenPosition (below) plays each move once, with none of them.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;

    public Transform GetChild(int index) => transform.GetChild(index);

    // Lays the active children out in cells, in child order, from the grid's origin rightwards and downwards.
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
            if (arrangement == Arrangement.Vertical) (a, b) = (b, a);
            t.localPosition = new Vector3(cellWidth * a, -cellHeight * b, t.localPosition.z);
            i++;
        }
    }
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
}

public class TweenPosition : MonoBehaviour
{
    public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    Vector3 from, to;
    float duration, time;

    // Moves the object's localPosition to pos over duration seconds of frames.
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tw = go.GetComponent<TweenPosition>();
        if (tw == null) tw = go.AddComponent<TweenPosition>();
        tw.from = go.transform.localPosition;
        tw.to = pos;
        tw.duration = duration;
        tw.time = 0f;
        tw.enabled = true;
        return tw;
    }

    void Update()
    {
        time += Time.deltaTime;
        float f = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
        transform.localPosition = from + (to - from) * animationCurve.Evaluate(f);
        if (f >= 1f) enabled = false;
    }
}
