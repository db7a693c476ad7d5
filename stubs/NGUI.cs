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
}
