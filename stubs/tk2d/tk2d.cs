// Stand-in for tk2d: text mesh, sprite, and a sprite animator that plays placeholder clips on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public bool FlipX;
    public int SortingOrder;
}

public class tk2dSpriteAnimationFrame
{
    public bool triggerEvent;
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public float fps = 12f;
    public bool loop;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[6];

    // The art is not here: a clip is 6 blank frames at 12 fps, looping when its name ends in Idle/Walk/Run/Move;
    // a clip whose name contains "Attack" carries the "attack" event on frame 3, as its art does.
    public tk2dSpriteAnimationClip(string name)
    {
        this.name = name;
        loop = name.EndsWith("Idle") || name.EndsWith("Walk") || name.EndsWith("Run") || name.EndsWith("Move");
        for (int i = 0; i < frames.Length; i++) frames[i] = new tk2dSpriteAnimationFrame();
        if (name.Contains("Attack")) { frames[3].triggerEvent = true; frames[3].eventInfo = "attack"; }
    }

    public tk2dSpriteAnimationFrame GetFrame(int frame) => frames[frame];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    static readonly Dictionary<string, tk2dSpriteAnimationClip> library = new Dictionary<string, tk2dSpriteAnimationClip>();
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public float ClipFps;
    tk2dSpriteAnimationClip clip;
    bool playing, paused;
    float time;
    int frame;

    // Starts the named clip from its first frame at the clip's own fps.
    public void Play(string name)
    {
        if (!library.TryGetValue(name, out clip)) library[name] = clip = new tk2dSpriteAnimationClip(name);
        ClipFps = clip.fps;
        time = 0f;
        frame = -1;
        playing = true;
    }

    public void Pause() => paused = true;
    public void Resume() => paused = false;

    void Update()
    {
        if (!playing || paused) return;
        tk2dSpriteAnimationClip c = clip;
        time += Time.deltaTime * ClipFps;
        while (frame < (int)time && playing && !paused && c == clip)
        {
            if (++frame >= c.frames.Length)
            {
                if (!c.loop) { playing = false; frame = c.frames.Length - 1; AnimationCompleted?.Invoke(this, c); return; }
                frame = 0;
                time -= c.frames.Length;
            }
            if (c.frames[frame].triggerEvent) AnimationEventTriggered?.Invoke(this, c, frame);
        }
    }
}
