// Plain stand-in for the Screen Fader asset: it records each fade and hands itself back for chaining.
using System.Collections.Generic;
using ScreenFaderComponents.Enumerators;
using UnityEngine;

public class Fader
{
    public static Fader Instance { get { return SA.Common.Pattern.Singleton<Fader>.Instance; } }

    /// <summary>The fades asked for, in order.</summary>
    public readonly List<FadeDirection> Fades = new List<FadeDirection>();

    public Fader FadeIn(GameObject target, float time) { return Record(FadeDirection.In, time); }
    public Fader FadeOut(GameObject target, float time) { return Record(FadeDirection.Out, time); }
    public Fader FadeOut(float time) { return Record(FadeDirection.Out, time); }

    private Fader Record(FadeDirection direction, float time)
    {
        Fades.Add(direction);
        Debug.Log("Fader: fade " + direction + " over " + time + " s");
        return this;
    }
}
