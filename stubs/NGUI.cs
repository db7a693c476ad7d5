// Stand-in for the NGUI 2.x UI kit: the widgets and tweens as the game calls them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int depth;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";

    /// <summary>Scales the widget to its sprite's size in pixels.</summary>
    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sprite = atlas == null ? null : atlas.GetSprite(spriteName);
        if (sprite != null) transform.localScale = new Vector3(sprite.width, sprite.height, 1f);
    }
}

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
        public int width, height;
    }

    public Material spriteMaterial;
    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> list = new BetterList<string>();
        foreach (Sprite s in spriteList) list.Add(s.name);
        return list;
    }
}

public class BetterList<T>
{
    private readonly List<T> m_Items = new List<T>();
    public void Add(T item) { m_Items.Add(item); }
    public bool Contains(T item) { return m_Items.Contains(item); }
}

/// <summary>A bar filled to sliderValue (0 to 1).</summary>
public class UISlider : MonoBehaviour
{
    private float m_Value;
    public float sliderValue
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}

/// <summary>A scroll bar whose thumb stands at scrollValue (0 to 1).</summary>
public class UIScrollBar : MonoBehaviour
{
    private float m_Value;
    public float scrollValue
    {
        get { return m_Value; }
        set { m_Value = Mathf.Clamp01(value); }
    }
}

/// <summary>A sprite animation component: only a component the views find and enable; it turns no frames here.</summary>
public class UISpriteAnimation : MonoBehaviour
{
}

/// <summary>
/// A tween: while enabled it runs from "from" (0) to "to" (1) over duration seconds, or back when played in
/// reverse; at the end it turns itself off and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private float m_Factor;
    private float m_Direction = 1f;

    public void Play(bool forward)
    {
        m_Direction = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Goes back to where the present direction starts.</summary>
    public void Reset()
    {
        m_Factor = m_Direction > 0f ? 0f : 1f;
        Sample(m_Factor);
    }

    void Update()
    {
        m_Factor = Mathf.Clamp01(duration > 0f ? m_Factor + m_Direction * Time.deltaTime / duration : (m_Direction + 1f) / 2f);
        Sample(m_Factor);
        if (m_Factor == (m_Direction > 0f ? 1f : 0f))
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * factor;
    }
}

/// <summary>A dragged list; its owner hears onDragFinished when a drag ends.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;
}

/// <summary>The centring component of a dragged panel: only a component the views find; it centres nothing itself (CenterOnChildExt moves the list).</summary>
public class UICenterOnChild : MonoBehaviour
{
}

