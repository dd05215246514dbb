// Stand-in for the outside tweening library that Tile.cs uses (Tweener, Exponential): no registry
// serves it, so this is a small working replacement with only the members that Tile calls.
using System;
using UnityEngine;

/// <summary>Moves Position from one value to another over a duration, along an easing curve.</summary>
public class Tweener
{
    private float from;
    private float to;
    private TimeSpan duration;
    private Func<float, float> easing;
    private float elapsed;

    public float Position { get; private set; }
    public bool Running { get; private set; }
    public bool Done { get; private set; }

    public Tweener(float from, float to, TimeSpan duration, Func<float, float> easing)
    {
        Reset(from, to, duration, easing);
    }

    public void Reset(float from, float to, TimeSpan duration, Func<float, float> easing)
    {
        this.from = from;
        this.to = to;
        this.duration = duration;
        this.easing = easing;
        elapsed = 0;
        Position = from;
        Done = false;
    }

    public void Start() { Running = true; }

    public void Stop() { Running = false; }

    /// <summary>Advances by one frame's Time.deltaTime while running; at the end Position is the target.</summary>
    public void Update()
    {
        if (!Running) { return; }
        elapsed += Time.deltaTime;
        float progress = Math.Min(1f, elapsed / (float)duration.TotalSeconds);
        Position = from + (to - from) * easing(progress);
        if (progress >= 1f)
        {
            Running = false;
            Done = true;
        }
    }
}

/// <summary>Exponential easing of a progress 0..1: starts slow (EaseIn) or ends slow (EaseOut).</summary>
public static class Exponential
{
    public static float EaseIn(float progress) { return progress <= 0 ? 0 : (float)Math.Pow(2, 10 * (progress - 1)); }

    public static float EaseOut(float progress) { return progress >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * progress); }
}
