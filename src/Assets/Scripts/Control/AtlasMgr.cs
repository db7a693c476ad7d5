using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 运行时图集：把图片做成图集，按名字保存，按标记释放
/// </summary>
public class AtlasMgr
{
    /// <summary>
    /// A saved atlas and the tag used to release atlases in groups.
    /// </summary>
    private class AtlasRes
    {
        public UIAtlas m_Atlas;
        public string m_Tag;
    }

    /// <summary>
    /// Keyed by ResName. Each key owns one atlas GameObject and its material.
    /// </summary>
    private Dictionary<string, AtlasRes> m_ResDic = new Dictionary<string, AtlasRes>();

    /// <summary>
    /// 把图片做成只有一张图的图集(图名为ResName)，给Sprite使用；已保存的图集直接使用
    /// </summary>
    public void F_ChangeImageAtlasFromResPack(UISprite Sprite, string ResName, Texture2D Texture, string ShaderName, string Tag = "")
    {
        if (Texture == null)
        {
            return;
        }
        // Saved names reuse their atlas, and Texture, ShaderName and Tag are then ignored.
        if (!F_IsImgInResDic(ResName))
        {
            UIAtlas.Sprite sprite = new UIAtlas.Sprite();
            sprite.name = ResName;
            sprite.width = Texture.width;
            sprite.height = Texture.height;
            // The one sprite covers the whole texture. For example, a 64x64 texture gives a 64x64
            // sprite named ResName.
            AddAtlas(ResName, Texture, ShaderName, Tag).spriteList.Add(sprite);
        }
        F_ChangeImageAtlas(Sprite, ResName);
    }

    public void F_ChangeImageFromTexture2d(UISprite Sprite, Texture2D Texture, string ResName, string ShaderName = "AllPngWH", string Tag = "")
    {
        F_ChangeImageAtlasFromResPack(Sprite, ResName, Texture, ShaderName, Tag);
    }

    /// <summary>
    /// 用已保存的图集显示ResName
    /// </summary>
    public void F_ChangeImageAtlas(UISprite Sprite, string ResName, string ShaderName = "AllPngWH", string Tag = "")
    {
        // ResName must already be saved, or the lookup throws KeyNotFoundException. ShaderName and
        // Tag are not used here.
        Sprite.atlas = m_ResDic[ResName].m_Atlas;
        Sprite.spriteName = ResName;
    }

    public bool F_IsImgInResDic(string ResName, string ShaderName = "AllPngWH")
    {
        // Only the name is checked. ShaderName does not affect the result.
        return m_ResDic.ContainsKey(ResName);
    }

    public UIAtlas F_IsResInResDic(string ResName)
    {
        return m_ResDic.ContainsKey(ResName) ? m_ResDic[ResName].m_Atlas : null;
    }

    /// <summary>
    /// 动画图集：用模板图集的各帧和新的图片做成图集
    /// </summary>
    public UIAtlas F_ChangeAnimFromTexture2d(Texture2D Texture, string ResName, UIAtlas ModelAtlas, string Tag)
    {
        // The material is named after the template's material, or left empty when the template has
        // none. The frame definitions are taken from ModelAtlas.
        UIAtlas atlas = AddAtlas(ResName, Texture, ModelAtlas.spriteMaterial == null ? string.Empty : ModelAtlas.spriteMaterial.name, Tag);
        atlas.spriteList.AddRange(ModelAtlas.spriteList);
        return atlas;
    }

    /// <summary>
    /// 释放标记为Tag的图集，IfContains时释放标记中含有Tag的
    /// </summary>
    public void F_DelResByTagetStr(string Tag, bool IfContains = false)
    {
        // Keys are copied first because DelResByKey removes entries during the loop.
        foreach (string key in new List<string>(m_ResDic.Keys))
        {
            string tag = m_ResDic[key].m_Tag;
            // With IfContains, the tag "FBHead" also matches any tag that contains it.
            if (IfContains ? tag.Contains(Tag) : tag == Tag)
            {
                DelResByKey(key);
            }
        }
    }

    private UIAtlas AddAtlas(string ResName, Texture2D Texture, string ShaderName, string Tag)
    {
        // Reusing a name destroys the old atlas and its material first.
        DelResByKey(ResName);
        UIAtlas atlas = new GameObject(ResName).AddComponent<UIAtlas>();
        atlas.spriteMaterial = new Material();
        // ShaderName is kept only as the material's name.
        atlas.spriteMaterial.name = ShaderName;
        atlas.spriteMaterial.mainTexture = Texture;
        AtlasRes res = new AtlasRes();
        res.m_Atlas = atlas;
        res.m_Tag = Tag;
        m_ResDic[ResName] = res;
        return atlas;
    }

    private void DelResByKey(string ResName)
    {
        if (m_ResDic.ContainsKey(ResName))
        {
            // The material is destroyed on its own, because destroying the GameObject does not
            // destroy a material made with new.
            Object.Destroy(m_ResDic[ResName].m_Atlas.spriteMaterial);
            Object.Destroy(m_ResDic[ResName].m_Atlas.gameObject);
            m_ResDic.Remove(ResName);
        }
    }
}
