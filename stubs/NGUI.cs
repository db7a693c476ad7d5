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
        BetterList<string> names = new BetterList<string>();
        foreach (Sprite sprite in spriteList) names.Add(sprite.name);
        return names;
    }
}

/// <summary>
/// A tween: Play(true) runs it from "from" to "to" over duration seconds, Play(false) back; at its end it sends
/// callWhenFinished to eventReceiver. Reset puts it back at the start of its way.
/// </summary>
public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private float m_Factor;
    private int m_Direction;

    public void Play(bool forward)
    {
        m_Direction = forward ? 1 : -1;
    }

    public void Reset()
    {
        m_Factor = m_Direction < 0 ? 1f : 0f;
        Sample(m_Factor);
    }

    void Update()
    {
        if (m_Direction == 0) return;
        m_Factor = System.Math.Clamp(m_Factor + m_Direction * Time.deltaTime / duration, 0f, 1f);
        Sample(m_Factor);
        if (m_Factor != (m_Direction > 0 ? 1f : 0f)) return;
        m_Direction = 0;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
    }

    protected virtual void Sample(float factor)
    {
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = from + (to - from) * factor;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public class UIScrollBar : MonoBehaviour
{
    public float scrollValue;
}

/// <summary>A dragged list; its owner hears onDragFinished when a drag ends.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;
}

/// <summary>Centres its dragged panel on the child nearest the middle.</summary>
public class UICenterOnChild : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

public class BetterList<T>
{
    private readonly List<T> m_Items = new List<T>();

    public void Add(T item)
    {
        m_Items.Add(item);
    }

    public bool Contains(T item)
    {
        return m_Items.Contains(item);
    }
}
