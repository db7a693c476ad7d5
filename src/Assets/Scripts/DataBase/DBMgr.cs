/*
 * Owns one instance of each data class and a string table that is read from Data/StringTable.txt
 * on first use. Scene changes go straight to Unity's Application.LoadLevel.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 数据管理：各数据类，以及随游戏发布的字符串表
/// </summary>
public class DBMgr
{
    public LevelDB m_LvDB = new LevelDB();
    public SlotsMachineDB m_slotsDB = new SlotsMachineDB();
    public RedoubleDB m_RedoubleDB = new RedoubleDB();
    public FriendGiftDB m_FriendGiftDB = new FriendGiftDB();
    public SettingDB m_SettingDB = new SettingDB();
    public RaceDB m_RaceDB = new RaceDB();

    private Dictionary<int, string> m_StrDic;

    /// <summary>
    /// 从字符串表(Data/StringTable.txt，每行"id 制表符 文字")取得文字
    /// </summary>
    public string F_GetStrById(int Id)
    {
        // The table is loaded once, on the first lookup, and later changes to the file are not
        // seen.
        if (m_StrDic == null)
        {
            m_StrDic = new Dictionary<int, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", "StringTable.txt")))
            {
                string[] parts = line.Split('\t');
                // A repeated id keeps the text of its last line. A line without a tab, or with a
                // non-numeric id, throws.
                m_StrDic[int.Parse(parts[0])] = parts[1];
            }
        }
        string str;
        // Unknown ids give an empty string, not null.
        return m_StrDic.TryGetValue(Id, out str) ? str : string.Empty;
    }

    public RewardConfig m_RewardConfig = new RewardConfig();

    /// <summary>
    /// 切换场景(四个开关的用途调用处看不出，这里不用)
    /// </summary>
    public void F_ChangeScence(string ScenceName, bool Flag1, bool Flag2, bool Flag3, bool Flag4)
    {
        UnityEngine.Application.LoadLevel(ScenceName);
    }

    public BagDB m_BagDB = new BagDB();
}
