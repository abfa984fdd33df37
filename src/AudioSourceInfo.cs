using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sources made for one effect clip, played round-robin, and the clip's volume share.
/// </summary>
public class AudioSourceInfo
{
    public float volumeFactor;
    public List<AudioSource> sourceList;
}
