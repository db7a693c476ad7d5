/*
 * Holds the scene links to the reels, win lines and reward display, and starts the looping spin
 * sound and the free-spin music through the sound manager, each only when the effect setting is
 * not zero.
 */
using UnityEngine;

/// <summary>
/// 机器的操作台：场景中"GameConsole"物体上，连着转轴、中奖线和中奖显示，管理免费摇奖的背景音乐
/// </summary>
public class GameConsole_pre : ViewBase
{
    public Slots_5_3Pre Slots_5_3Pre;
    public SlotsWinLineMgr SlotsWinLineMgr;
    public SlotsRewardMgr SlotsRewardMgr;

    /// <summary>
    /// 转轴转动的声音
    /// </summary>
    public AudioSource m_SpinSource;
    private AudioSource m_FreeSpinSource;

    /// <summary>
    /// 免费摇奖的背景音乐换成Clip(循环播放)
    /// </summary>
    public void ChangeFreeSpinAudio(AudioClip Clip)
    {
        if (m_FreeSpinSource != null)
        {
            m_FreeSpinSource.Stop();
        }
        // The previous track is stopped even with effects off, so no two free-spin tracks play at
        // once; in that case the field keeps the stopped source.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(Clip, true);
        }
    }

    /// <summary>
    /// 转轴转动的声音：循环播放机器资源包中的"SpinAudio"
    /// </summary>
    public void InitScenceSpinEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName, "SpinAudio"), true);
        }
    }
}
