/*
 * Steps a sprite through a list of frame names at a fixed rate, driven by an owner that calls
 * F_Update once per frame. F_AddAnimAtlas fills the list, F_SetPlayAnimObj names the sprite and
 * F_StartPlayAnim arms playback; each F_Update then adds up time and, once a full frame period has
 * built up, raises the index, sends the callback and writes the next name to the sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 帧动画：按图集中图片的顺序，每秒换AnimPlaySpeed帧Sprite的图片，每换一帧按名字回调；循环时放完再从头放
/// </summary>
public class AnimHandle
{
    /// <summary>
    /// 每秒的帧数
    /// </summary>
    public float AnimPlaySpeed = 10f;

    /// <summary>
    /// 当前的帧，放完一遍时回调看到的等于帧数；没有帧时只往上数
    /// </summary>
    public int AnimPlayIndex;

    /// <summary>
    /// Only ever appended to, so a second atlas adds its frames after the first instead of
    /// replacing them.
    /// </summary>
    private List<string> m_FrameList = new List<string>();
    private UISprite m_PlayObj;
    private bool m_IsPlaying;
    private bool m_IfLoop;
    private float m_FrameTimeGo;
    private GameObject m_CallbackObj;
    private string m_CallbackName;

    public bool IsPlayingAnim
    {
        get { return m_IsPlaying; }
    }

    /// <summary>
    /// 图集中的图片依次作为帧，图集为null时没有帧
    /// </summary>
    public void F_AddAnimAtlas(UIAtlas Atlas)
    {
        if (Atlas == null)
        {
            return;
        }
        foreach (UIAtlas.Sprite sprite in Atlas.spriteList)
        {
            m_FrameList.Add(sprite.name);
        }
    }

    public void F_SetPlayAnimObj(UISprite PlayObj)
    {
        m_PlayObj = PlayObj;
    }

    /// <summary>
    /// 开始播放：IfLoop放完再从头放，IfFromStart从第一帧开始，每换一帧回调CallbackObj的CallbackName
    /// </summary>
    public void F_StartPlayAnim(bool IfLoop, bool IfFromStart, GameObject CallbackObj, string CallbackName)
    {
        m_IfLoop = IfLoop;
        if (IfFromStart)
        {
            AnimPlayIndex = 0;
        }
        m_CallbackObj = CallbackObj;
        m_CallbackName = CallbackName;
        m_FrameTimeGo = 0f;
        m_IsPlaying = true;
    }

    public void F_StopPlayAnim()
    {
        m_IsPlaying = false;
    }

    /// <summary>
    /// 每帧调用：到时间就换下一帧
    /// </summary>
    public void F_Update()
    {
        if (!m_IsPlaying)
        {
            return;
        }
        m_FrameTimeGo += Time.deltaTime;
        // At most one frame per call: at speed 10 the period is 0.1 s, so a 0.25 s update steps
        // once and keeps 0.15 s, which steps again on the next call. Speed 0 gives an infinite
        // period and nothing advances.
        if (m_FrameTimeGo < 1f / AnimPlaySpeed)
        {
            return;
        }
        m_FrameTimeGo -= 1f / AnimPlaySpeed;
        AnimPlayIndex++;
        // Sent after the index rises, so the receiver sees the new number; it may stop playback,
        // which the check below respects.
        if (m_CallbackObj != null)
        {
            m_CallbackObj.SendMessage(m_CallbackName);
        }
        if (!m_IsPlaying || m_FrameList.Count == 0)
        {
            return;
        }
        // From index 0 the first step shows frame 1, so three looping frames show 1, 2, 0, 1;
        // without looping the third step stops and frame 2 stays on the sprite.
        if (AnimPlayIndex >= m_FrameList.Count)
        {
            if (!m_IfLoop)
            {
                m_IsPlaying = false;
                return;
            }
            AnimPlayIndex = 0;
        }
        // Needs F_SetPlayAnimObj first, since the sprite is used without a null check.
        m_PlayObj.spriteName = m_FrameList[AnimPlayIndex];
    }
}
