// Stand-in for NGUI (the UI plug-in): widgets, popup lists, anchors, the progress bar, tweens, camera
// lookup and localization, with the members that src/ uses. Nothing is drawn; tweens move their values.
using System;
using System.Collections.Generic;
using System.Linq;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>The change handlers run when value is set and once when the list starts, as NGUI's onChange.</summary>
public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<Action> onChange = new List<Action>();
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value; Changed(); }
    }

    void Start() { Changed(); }

    void Changed()
    {
        foreach (Action handler in onChange.ToList()) handler();
    }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
    public Side side = Side.Center;
    public Vector2 relativeOffset;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

/// <summary>While enabled, moves its value from 'from' to 'to' over duration, then stops.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    Direction direction = Direction.Forward;

    public void ResetToBeginning()
    {
        factor = direction == Direction.Reverse ? 1 : 0;
        Sample(factor);
    }

    public void Play(bool forward)
    {
        direction = forward ? Direction.Forward : Direction.Reverse;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    void Update()
    {
        factor = Mathf.Clamp01(factor + (int)direction * Time.deltaTime / duration);
        Sample(factor);
        if (factor == (direction == Direction.Forward ? 1 : 0)) enabled = false;
    }

    protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value = 1f;

    protected override void Sample(float f)
    {
        value = Mathf.Lerp(from, to, f);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public static class NGUITools
{
    /// <summary>The camera of an active object on that layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        return Engine.objects.Where(g => g.layer == layer && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}

public static class Localization
{
    public static string language = "English";
}
