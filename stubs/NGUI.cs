// Stand-in for the NGUI widget and tween library (not NGUI): widgets with colour, size and
// anchors, and tweens that animate each frame, written for this project's scripts.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public Vector2 localSize = new Vector2(100f, 100f);
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = "";
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

/// <summary>Animates from `from` to `to` over `duration` while enabled; enabled only while playing.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction = 1;

    protected UITweener() { enabled = false; }

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int dir)
    {
        direction = dir;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, and shows it.</summary>
    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        Sample(factor);
    }

    void Update()
    {
        factor = duration > 0f ? Mathf.Clamp01(factor + direction * Time.deltaTime / duration) : (direction > 0 ? 1f : 0f);
        Sample(factor);
        if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f)) enabled = false;
    }

    protected abstract void Sample(float t);

    /// <summary>Colour and alpha go to the widget on this object, else to its SpriteRenderer.</summary>
    protected Color color
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            SpriteRenderer s = GetComponent<SpriteRenderer>();
            return s != null ? s.color : Color.white;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
            else if (GetComponent<SpriteRenderer>() != null) GetComponent<SpriteRenderer>().color = value;
        }
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float t)
    {
        Color c = color;
        color = new Color(c.r, c.g, c.b, Mathf.Lerp(from, to, t));
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void Sample(float t) { color = Color.Lerp(from, to, t); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localEulerAngles = Vector3.Lerp(from, to, t); }
}
