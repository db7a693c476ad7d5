using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音：每个声音在新的AudioSource上播放
/// </summary>
public class SoundMgr
{
    /// <summary>
    /// Sources created here. Finished sources are destroyed at the start of the next play call.
    /// </summary>
    private List<AudioSource> m_SourceList = new List<AudioSource>();

    public AudioSource F_PlayNewAudioClip(AudioClip Clip, bool IfLoop = false)
    {
        // The sweep runs even for a null Clip, so a call with null only cleans up.
        foreach (AudioSource played in m_SourceList)
        {
            if (played != null && !played.isPlaying)
            {
                Object.Destroy(played.gameObject);
            }
        }
        m_SourceList.RemoveAll(s => s == null || !s.isPlaying);
        if (Clip == null)
        {
            return null;
        }
        AudioSource source = new GameObject(Clip.name).AddComponent<AudioSource>();
        source.clip = Clip;
        // Looping sources keep playing, so the sweep never removes them.
        source.loop = IfLoop;
        source.Play();
        m_SourceList.Add(source);
        return source;
    }

    /// <summary>
    /// 该声音是否还在播放
    /// </summary>
    public bool F_IsPlayingSoundEff(AudioClip Clip)
    {
        return m_SourceList.Exists(s => s != null && s.clip == Clip && s.isPlaying);
    }
}
