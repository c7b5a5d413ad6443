// Plain stand-in for the NGUI asset: widgets keep their values, buttons run their click lists, tweens run on
// the engine clock and report when they end. Only the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go) go.SetActive(state);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        go.layer = parent.layer;
        return go;
    }

    public static void Destroy(Object obj) { Object.Destroy(obj); }
}

public static class NGUIMath
{
    public static float Lerp(float from, float to, float factor) { return from * (1f - factor) + to * factor; }
}

public static class UICamera
{
    /// <summary>What the last touch or click hit.</summary>
    public static RaycastHit lastHit;
}

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;
    private readonly MonoBehaviour target;
    private readonly string methodName;

    public EventDelegate(Callback call) { callback = call; }

    /// <summary>A method chosen by name on a script, as a button's click list set up in a scene holds it.</summary>
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (callback != null) { callback(); return; }
        if (!target) return;
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        object result = method.Invoke(target, null);
        if (result is IEnumerator routine) target.StartCoroutine(routine);
    }

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;

    /// <summary>One line, left to right from the label's position, each character half the font size wide; -1 off the text.</summary>
    public int GetCharacterIndex(Vector3 worldPos)
    {
        float offset = worldPos.x - transform.position.x;
        int index = Mathf.FloorToInt(offset / (fontSize * 0.5f));
        return offset < 0f || index >= text.Length ? -1 : index;
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
    public bool invert;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour { public bool value; }

public class UISlider : MonoBehaviour { public float value; }

public class UIScrollBar : MonoBehaviour { public float value; }

public class UIButtonScale : MonoBehaviour { }

public class UIPlayTween : MonoBehaviour
{
    /// <summary>How often it was played forward and in reverse.</summary>
    public int playedForward, playedReverse;

    public void Play(bool forward)
    {
        if (forward) playedForward++; else playedReverse++;
    }
}

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>1 forward, -1 in reverse, 0 not played.</summary>
    public int direction;
    private float elapsed;
    private bool running;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    private void Play(int dir)
    {
        direction = dir;
        elapsed = 0f;
        running = true;
        enabled = true;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        if (elapsed < duration) return;
        running = false;
        EventDelegate.Execute(onFinished);
    }
}

public class TweenColor : UITweener { public Color to = Color.white; }

public class TweenPosition : UITweener { }
