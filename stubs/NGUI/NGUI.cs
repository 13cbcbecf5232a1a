// Stand-in for the NGUI widget library: widgets keep their sprite, text and colour for the host's
// screen print; tweens move, scale or fade their object on unscaled time, so they run while the game
// is paused, and send callWhenFinished to eventReceiver when they end; a button message passes a
// click on to its target.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UITexture : UIWidget { }

/// <summary>Plays on its own once added or enabled.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, BounceIn }

    public Method method;
    public float duration = 1;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float factor;
    bool forward = true;

    void Update()
    {
        factor = Mathf.Clamp(factor + (forward ? 1 : -1) * Time.unscaledDeltaTime / Math.Max(duration, 1e-5f), 0, 1);
        Sample();
        if (factor == (forward ? 1 : 0))
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
        }
    }

    void Sample()
    {
        float f = factor;
        if (method == Method.EaseIn) f = 1 - (float)Math.Sin(Math.PI / 2 * (1 - f));
        else if (method == Method.BounceIn) f = 1 - BounceOut(1 - f);
        OnUpdate(f);
    }

    static float BounceOut(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    /// <summary>Back to the start, shown at once.</summary>
    public void Reset()
    {
        factor = forward ? 0 : 1;
        Sample();
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    protected abstract void OnUpdate(float value);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float value) => transform.localPosition = from + (to - from) * value;
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float value) => transform.localScale = from + (to - from) * value;
}

public class TweenAlpha : UITweener
{
    public float from, to;

    protected override void OnUpdate(float value)
    {
        UIWidget w = GetComponent<UIWidget>();
        w.color = new Color(w.color.r, w.color.g, w.color.b, from + (to - from) * value);
    }
}

/// <summary>A click on this object calls functionName on the target, as a scene wires it.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick() => target.SendMessage(functionName);
}
