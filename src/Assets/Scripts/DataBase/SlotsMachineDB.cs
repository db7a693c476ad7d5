/*
 * Holds one slot game's spin results and per-mission feature data, and answers index lookups on
 * them. Feature strings are parsed into collections: jackpot entries split by ',' then '_',
 * dragons sections split by '|', and special-win records split by ','. The set methods clear their
 * collections before refilling them, so every later lookup reflects only the last string parsed.
 * Most getters log and return a fallback value (-1, 0, 1, "1", empty or null) when the index is
 * out of range, so callers must check for these values. The class also fills the play-table art
 * names from the mission's PlayTable XML, and it holds many plain flag and count properties.
 */
using System;
using System.Xml;
using System.Collections.Generic;

public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// 静态函数
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static short StrToShort(string str)
    {
        // short.Parse throws on text that is not a number and on values outside -32768..32767, so
        // "40000" fails rather than being clamped.
        return short.Parse(str);
    }

    /// <summary>
    /// 处理传进来的IconId，完成知道当前获奖图标的功能
    /// </summary>
    /// <param name="IconId"></param>
    private void HandleSpecialInfo(int IconId)
    {
        // Only logs the icon type it finds; no stored state changes. Any id other than the bonus
        // and scatter icons is logged as an error.
        switch ((EM_SoltsIconInfo)IconId)
        {
            case EM_SoltsIconInfo.icon_bonus:
                {
                    Debuger.Log("发现小游戏中奖");
                }
                break;
            case EM_SoltsIconInfo.icon_scattee:
                {
                    Debuger.Log("发现免费摇动");
                }
                break;
            default:
                Debuger.LogError("特殊中奖类型的图标不存在，图标id为：" + IconId);
                break;
        }
    }

    /// <summary>
    /// 分割特殊中奖数据存入对应的变量
    /// </summary>
    /// <param name="WinStr"></param>
    private void SplitSpecWinStr(string WinStr)
    {
        string[] WinResult = WinStr.Split(',');
        m_speLine.Add(int.Parse(WinResult[0]));
        m_spePoint.Add(int.Parse(WinResult[1]));
        m_spePos.Add(WinResult[2]);
    }

    /// <summary>
    /// JackPot的配置
    /// </summary>
    /// <param name="jackPotMission"></param>
    public void F_SetJackPotMission(string jackPotMission)
    {
        // Resets the jackpot flag and both collections first, so a new mission never keeps entries
        // from the one before. The position list is only cleared here, never filled.
        this.m_IsJackPot = false;
        this.m_JackPotPosData.Clear();
        this.m_JackPotData.Clear();
        string[] jackPotData = jackPotMission.Split(',');
        for (int index = 0; index < jackPotData.Length; index++)
        {
            JackPotData jpPerData = new JackPotData();
            // Each entry is id_Go_All_Value_MinBet. Example: "1_3_10_500.5_2.0" stores key 1 with
            // JackPotGo 3, JackPotAll 10 and JackPotValue 500.5, and sets the minimum bet to 2.0.
            string[] jpEachMissionData = jackPotData[index].Split('_');
            jpPerData.JackPotGo = int.Parse(jpEachMissionData[1]);
            jpPerData.JackPotAll = int.Parse(jpEachMissionData[2]);
            // Invariant culture makes '.' the decimal point on every device locale, so "500.5"
            // parses the same everywhere.
            jpPerData.JackPotValue = float.Parse(jpEachMissionData[3], System.Globalization.CultureInfo.InvariantCulture);
            // This one shared field is overwritten by every entry, so the minimum bet from the
            // last entry in the string is the one kept.
            m_JackPotMinBet = float.Parse(jpEachMissionData[4], System.Globalization.CultureInfo.InvariantCulture);
            // The first field is the lookup key used by F_GetJackPotDataByIndex. It is not the
            // entry's position in the string.
            this.m_JackPotData.Add(int.Parse(jpEachMissionData[0]), jpPerData);
        }
    }

    /// <summary>
    /// 标记JackPot玩法出现的位置数量
    /// </summary>
    /// <returns></returns>
    public int F_GetJackPotPosCount()
    {
        // The count is 0 whenever the list is empty, which it stays right after
        // F_SetJackPotMission.
        if (this.m_JackPotPosData.Count > 0)
        {
            return this.m_JackPotPosData.Count;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 获得Jackpot玩法出现的位置
    /// </summary>
    /// <returns></returns>
    public List<int> F_GetJackPotPosData()
    {
        // Returns the stored list itself, so any change the caller makes alters this object's
        // data. An empty list gives null instead, and callers must test for that.
        if (this.m_JackPotPosData.Count > 0)
        {
            return this.m_JackPotPosData;
        }
        else
        {
            Debuger.Log("JackPotPosKey错误");
            return null;
        }
    }

    /// <summary>
    /// 获得JackPot的数量
    /// </summary>
    /// <returns></returns>
    public int F_GetJackPotCount()
    {
        if (this.m_JackPotData.Count > 0)
        {
            return this.m_JackPotData.Count;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 根据序号获得JackPot的数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public JackPotData F_GetJackPotDataByIndex(int index)
    {
        // Looks up by the id parsed from the first field of each entry, so ids 1 and 2 are found
        // with 1 and 2, not with 0 and 1. An unknown id logs and returns null.
        if (this.m_JackPotData.ContainsKey(index))
        {
            return this.m_JackPotData[index];
        }
        else
        {
            Debuger.Log("JackPotKey错误");
            return null;
        }
    }

    /// <summary>
    /// 是否开始进行JackPot
    /// </summary>
    public bool V_IsJackPotBonus
    {
        get { return this.m_IsJackPotBonus; }
        set { this.m_IsJackPotBonus = value; }
    }

    /// <summary>
    /// 标记是否需要降低Jackpot的BonusValue
    /// </summary>
    public bool V_IfJackPotMinBetStart
    {
        get { return this.m_IfJackPotMinBetStart; }
        set { this.m_IfJackPotMinBetStart = value; }
    }

    /// <summary>
    /// 标记存储的最小JackPot的参考Bet
    /// </summary>
    public float V_JackPotMinBet
    {
        // Read-only; in this code it is set only by the last entry that F_SetJackPotMission
        // parses.
        get { return this.m_JackPotMinBet; }
    }

    /// <summary>
    /// 标记JackPot玩法出现
    /// </summary>
    public bool V_IsJackPot
    {
        // F_SetJackPotMission resets this to false each time it runs.
        get { return this.m_IsJackPot; }
        set { this.m_IsJackPot = value; }
    }




    /// <summary>
    /// Dragons的配置
    /// </summary>
    /// <param name="DragonsMission"></param>
    public void F_SetDragonsMission(string DragonsMission)
    {
        // Clears whatever list V_DragonsPosList currently points to, including a list a caller
        // assigned through its setter.
        this.m_DragonsData.Clear();
        this.m_DragonsPosList.Clear();

        this.m_IsDragons = false;
        this.m_DragonsBonus = 0;
        this.m_DragonsShowBonus = 0; 

        // The string must hold at least four '|' sections, config|positions|showBonus|playBonus;
        // fewer makes the indexing below throw.
        string[] MissionParts = DragonsMission.Split('|');
        string ConfigMissionData = MissionParts[0];//配置数据
        string posmissionData = MissionParts[1];//直接出现奖励的位置
        string BonusMissionData = MissionParts[2];//直接出现的显示奖励
        string PlayBonusMissionData = MissionParts[3];//Dragons玩法的奖励

        string[] DragonData = ConfigMissionData.Split(',');
        for (int index = 0; index < DragonData.Length; index++)
        {
            DragonsData dragonPerData = new DragonsData();
            // Dragon entries are index_All_Go_Bet. All comes before Go here, which is the reverse
            // of the jackpot order. Example: "2_8_3_1.5" stores key 2, DragonsAll 8, DragonsGo 3
            // and DragonsBet 1.5.
            string[] eachDragonData = DragonData[index].Split('_');
            dragonPerData.DragonsIndex = int.Parse(eachDragonData[0]);
            dragonPerData.DragonsAll = int.Parse(eachDragonData[1]);
            dragonPerData.DragonsGo = int.Parse(eachDragonData[2]);
            dragonPerData.DragonsBet = float.Parse(eachDragonData[3], System.Globalization.CultureInfo.InvariantCulture);
            this.m_DragonsData.Add(int.Parse(eachDragonData[0]), dragonPerData);
        }

        // An empty positions section leaves the list empty and the Dragons flag false. Example:
        // "4,9" gives the positions [4,9] and turns the flag on.
        if (posmissionData != string.Empty)
        {
            DragonData = posmissionData.Split(',');
            for (int index = 0; index < DragonData.Length; index++)
            {
                this.m_DragonsPosList.Add(int.Parse(DragonData[index]));
            }

            if (this.m_DragonsPosList.Count > 0)
            {
                this.m_IsDragons = true;
            }
        }

        // Both bonus sections must be numbers; an empty section makes float.Parse throw. In
        // "…|120|300" the shown bonus becomes 120 and the play bonus becomes 300.
        this.m_DragonsShowBonus = float.Parse(BonusMissionData, System.Globalization.CultureInfo.InvariantCulture);
        this.m_DragonsBonus = float.Parse(PlayBonusMissionData, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 查询Dragons的数量
    /// </summary>
    /// <returns></returns>
    public int F_GetDragonsCount()
    {
        if (this.m_DragonsData.Count > 0)
        {
            return this.m_DragonsData.Count;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 根据序号获得Dragon的数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public DragonsData F_GetDragonsDataByIndex(int index)
    {
        // Keys are the first field of each dragon entry, so a missing key logs and returns null.
        if (this.m_DragonsData.ContainsKey(index))
        {
            return this.m_DragonsData[index];
        }
        else
        {
            Debuger.Log("DragonsKey错误");
            return null;
        }
    }

    /// <summary>
    ///  直接显示的具体位置数据
    /// </summary>
    public List<int> V_DragonsPosList
    {
        get { return this.m_DragonsPosList; }
        // Replaces the stored list reference; the next F_SetDragonsMission will clear the list
        // assigned here.
        set { this.m_DragonsPosList = value; }
    }

    /// <summary>
    /// Dragons玩法的Bonus
    /// </summary>
    public float V_DragonsBonus
    {
        get
        {
            return this.m_DragonsBonus;
        }
        set
        {
            this.m_DragonsBonus = value;
        }
    }
    /// <summary>
    /// Dragons显示的Bonus
    /// </summary>
    public float V_DragonsShowBonus
    {
        get
        {
            return this.m_DragonsShowBonus;
        }
        set
        {
            this.m_DragonsShowBonus = value;
        }
    }

    /// <summary>
    /// 是否开启Dragons玩法
    /// </summary>
    public bool V_DragonsValue
    {
        get
        {
            // True only after F_SetDragonsMission has parsed at least one position, unless a
            // caller sets it directly.
            return this.m_IsDragons;
        }
        set
        {
            this.m_IsDragons = value;
        }
    }

    /// <summary>
    /// DragonsBlue值
    /// </summary>
    public int V_Dragon1Num
    {
        get { return this.m_Dragon1Num; }
        set { this.m_Dragon1Num = value; }
    }

    /// <summary>
    /// DragonsRed值
    /// </summary>
    public int V_Dragon2Num
    {
        get { return this.m_Dragon2Num; }
        set { this.m_Dragon2Num = value; }
    }

    /// <summary>
    /// DragonsGreen值
    /// </summary>
    public int V_Dragon3Num
    {
        get { return this.m_Dragon3Num; }
        set { this.m_Dragon3Num = value; }
    }

    /// <summary>
    /// DragonsGold值
    /// </summary>
    public int V_Dragon4Num
    {
        get { return this.m_Dragon4Num; }
        set { this.m_Dragon4Num = value; }
    }


    /// <summary>
    /// 配置文件中是否开启掉落玩法
    /// </summary>
    public bool V_IfDropCollect
    {
        get { return this.m_IfDropCollect; }
        set { this.m_IfDropCollect = value; }
    }

    /// <summary>
    /// 掉落Ball的显示的名称
    /// </summary>
    public string V_DropName
    {
        get { return this.m_DropName; }
        set { this.m_DropName = value; }
    }

    /// <summary>
    /// 获得玩法收集完成的掉落玩法奖励
    /// </summary>
    public bool V_IfCollectMissionBonus
    {
        get { return this.m_IfCollectMissionBonus; }
        set { this.m_IfCollectMissionBonus = value; }
    }

    /// <summary>
    /// 当前表示是否开始玩法
    /// </summary>
    public bool V_IfStartAddProp
    {
        get { return this.m_IfStartAddProp; }
        set { this.m_IfStartAddProp = value; }
    }

    /// <summary>
    /// 当前表示是否开始指南针玩法
    /// </summary>
    public bool V_IfGuidProp 
    {
        get { return this.m_IfGuidProp; }
        set { this.m_IfGuidProp = value; }
    }

    /// <summary>
    /// 玩法的类型
    /// </summary>
    public int V_AddPropType
    {
        get { return this.m_AddPropType; }
        set { this.m_AddPropType = value; }
    }

    /// <summary>
    /// 玩法增加的数值
    /// </summary>
    public int V_AddPropValue
    {
        get { return this.m_AddPropValue; }
        set { this.m_AddPropValue = value; }
    }

    //当前棋盘的行数
    public int V_RowCount
    {
        get
        {
            return m_RowCount;
        }
        set
        {
            m_RowCount = value;
        }
    }

    //为了让每个行在不同的动画参数下能够支持同步
    public int V_RowPexL
    {
        get
        {
            return m_RowPexL;
        }
        set
        {
            m_RowPexL = value;
        }
    }

    //为了让每个行在不同的动画参数下能够支持同步
    public int V_RowPexW
    {
        get
        {
            return m_RowPexW;
        }
        set
        {
            m_RowPexW = value;
        }
    }

    //当前棋盘的每行中图标的个数
    public int V_IconInRowCount
    {
        get
        {
            return m_IconInRowCount;
        }
        set
        {
            m_IconInRowCount = value;
        }
    }

    //棋盘总共的图标个数
    public int V_AllIconCount
    {
        get
        {
            return m_AllIconCount;  
        }
        set
        {
            m_AllIconCount = value;
        }
    }

    //每一行中图标的个数
    public List<int> V_IconEachRow
    {
        get
        {
            return m_IconEachRow;
        }
        set
        {
            m_IconEachRow = value;
        }
    }

    //追加图标每一行的个数
    public List<int> V_AddIconEachRow
    {
        get
        {
            return m_AddIconEachRow;
        }
        set
        {
            m_AddIconEachRow = value;
        }
    }

    public long V_SmallWinTime
    {
        get { return m_SmallWinTime; }
        set { m_SmallWinTime = value; }
    }

    public long V_SmallSmallWinTime
    {
        get { return m_SmallSmallWinTime; }
        set { m_SmallSmallWinTime = value; }
    }

    public long V_TinyWinTime
    {
        get { return m_TinyWinTime; }
        set { m_TinyWinTime = value; }
    }

    public long V_TinyTinyWinTime
    {
        get { return m_TinyTinyWinTime; }
        set { m_TinyTinyWinTime = value; }
    }

    public long V_MidWinTime
    {
        get { return m_MidWinTime; }
        set { m_MidWinTime = value; }
    }

    public long V_MidMidWinTime
    {
        get { return m_MidMidWinTime; }
        set { m_MidMidWinTime = value; }
    }

    /// <summary>
    /// 根据序号来获取在第几行
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetRowNum(int index)
    {
        // Walks the rows and keeps a running range [indexLow, indexHigh) for each one. Example:
        // with rows [3,4,3], index 5 falls in row 1 (3..6), and index 10 or any negative index
        // returns -1.
        int indexLow = 0;
        int indexHigh = 0;

        for (int i = 0; i < m_IconEachRow.Count; i++)
        {
            indexLow = indexHigh;
            indexHigh = indexHigh + m_IconEachRow[i];

            if (indexLow <= index && index < indexHigh)
            {
                return i;
            }
        }

        return -1;
    }
 

    /// <summary>
    /// 根据中奖条线获得当前条线回归的图标个数
    /// </summary>
    /// <param name="lineIndex"></param>
    /// <returns></returns>
    public int F_GetWinIconNumByLine(int lineIndex)
    {
        // An out-of-range line logs an error and gives 1, so callers cannot tell this from a real
        // count of 1.
        if (lineIndex < this.m_winNum.Count)
        {
            return this.m_winNum[lineIndex];
        }
        else
        {
            Debuger.LogError("查询中奖图标数目的超过了中奖线的上限");
        }
        return 1;
    }

    /// <summary>
    /// 根据中奖条线获得当前的图标对应的Id值
    /// </summary>
    /// <param name="lineIndex"></param>
    /// <returns></returns>
    public int F_GetWinIconIdByLine(int lineIndex)
    {
        // The fallback is 1 here too, which looks the same as icon id 1.
        if (lineIndex < m_winPoint.Count)
        {
            return m_winPoint[lineIndex];
        }
        else
        {
            Debuger.LogError("查询中奖图标时超过了中奖线数的上限");
        }

        return 1;
    }

    /// <summary>
    /// 获得中奖条线
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetLineIdByIndex(int index)
    {
        // -1 marks a missing line, so callers must check for it before using the value as a line
        // id.
        if (index < m_winLine.Count)
        {
            return m_winLine[index];
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// 获得中奖线的Bonus
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string F_GetLineBonusByIndex(int index)
    {
        // An empty string here marks a missing line bonus.
        if (index < this.m_winLineBonus.Count)
        {
            return this.m_winLineBonus[index];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 获得当前的线ListId
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string F_GetLineIdListByIndex(int index)
    {
        // Gives null, not an empty string, when the index is past the end.
        if (index < this.m_winLineList.Count)
        {
            return this.m_winLineList[index];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获得具体位置的图标信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string F_GetIconByIndex(int index)
    {
        // The fallback is the text "1", while F_GetIconIntByIndex gives 0 for the same missing
        // position.
        if (index < m_slotsIcon.Count)
        {
            return m_slotsIcon[index].ToString();
        }
        else
        {
            Debuger.LogError("查询位置的图标信息没有，位置为：" + index);
        }

        return "1";
    }

    /// <summary>
    /// 是否指定图标出现在结果中
    /// </summary>
    /// <param name="Result"></param>
    /// <returns></returns>
    public bool F_IfIconContains(int Result)
    {
        // A linear scan that stops at the first cell holding the icon id; an empty board gives
        // false.
        for (int index = 0; index < m_slotsIcon.Count; index++)
        {
            if (m_slotsIcon[index] == Result)
            {
                return true;
            }
        }
        return false;
    }

    public List<int> F_IconContainsList(int Result)
    {
        // Collects every board position that holds the id. Example: a board [2,5,2] with Result 2
        // gives [0,2], and an absent id gives an empty list.
        List<int> ContainList = new List<int>();
        for (int index = 0; index < m_slotsIcon.Count; index++)
        {
            if (m_slotsIcon[index] == Result)
            {
                ContainList.Add(index);
            }
        }

        return ContainList;
    }

    /// <summary>
    /// 根据序号和对应的Id值
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetIconIntByIndex(int index)
    {
        if (index < m_slotsIcon.Count)
        {
            return m_slotsIcon[index];
        }
        else
        {
            Debuger.LogError("查询位置的图标信息没有，位置为：" + index);
        }
        return 0;
    }

    /// <summary>
    /// 通过序号修改对应Icon值
    /// </summary>
    /// <param name="index"></param>
    /// <param name="Value"></param>
    public void F_SetIconIntByIndex(int index, int Value)
    {
        // An index past the end is ignored with no log, so a failed write leaves the board
        // unchanged.
        if (index < m_slotsIcon.Count)
        {
            m_slotsIcon[index] = Value;
        }
    }

    #region 特殊中奖的数据处理
    /// <summary>
    /// 通过序号得到某条特殊中奖的线
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetSpeWinLineIdByIndex(int index)
    {
        // A missing record logs and gives 0, the same value F_IsAllSpeWinLineHasId treats as an
        // unassigned line.
        if (index < m_speLine.Count )
        {
            return m_speLine[index];
        }
        else
        {
            Debuger.LogError("当前特殊中奖里面没有指定序号的线：" + index);
        }
        return 0;
    }

    /// <summary>
    /// 通过序号找到特殊中奖的图标
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int F_GetSpeWinIconIdByIndex(int index)
    {
        if (index < m_spePoint.Count)
        {
            return m_spePoint[index];
        }
        else
        {
            Debuger.LogError("当前特殊中奖里面没有指定序号的图标：" + index);
        }
        return 0;
    }

    /// <summary>
    /// 通过序号找到图标在盘中的位置
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string F_GetSpeWinIconPosByIndex(int index)
    {
        if (index < m_spePos.Count)
        {
            return m_spePos[index];
        }
        else
        {
            Debuger.LogError("当前特殊中奖里面没有指定序号的图标位置：" + index);
        }
        return string.Empty;
    }

    /// <summary>
    /// 检查是否所有的线都有对应的中奖线，如果所有线都设置了，则中奖了
    /// </summary>
    /// <returns></returns>
    public bool F_IsAllSpeWinLineHasId()
    {
        // A line id of 0 counts as unassigned. An empty list has nothing to fail, so it returns
        // true.
        for (int index = 0; index < m_speLine.Count; index++)
        {
            if (m_speLine[index] == 0)
            {
                return false;
            }
        }

        return true;
    }
    #endregion

    //重新设置最小图片ID
    public List<int> V_SlotsIconNumLow
    {
        get { return this.m_SlotsIconNumLow; }
    }

    //重新设置最大图片ID
    public List<int> V_SlotsIconNumHigh
    {
        get { return this.m_SlotsIconNumHigh; }
    }

    //添加到Mask遮罩层的元素List
    public List<string> V_AddIconOnce
    {
        get { return this.m_AddIconOnce; }
    }

    //掉落Icon地板Icon的显示名字
    public string V_addIconBgDown
    {
        get
        {
            return m_addIconBgDown;
        }
    }

    //追加Icon的字典
    public Dictionary<int, int> V_AddIconDList
    {
        get { return this.m_AddIconDList; }
        set { this.m_AddIconDList = value; }
    }

    /// <summary>
    /// 开启Hotsymol的提示标记
    /// </summary>
    public bool V_IfHotSymbol
    {
        get { return this.m_IfHotSymbol; }
        set { this.m_IfHotSymbol = value; }
    }

    /// <summary>
    /// HotInset次数提示
    /// </summary>
    public int V_HotSymbolTime
    {
        get { return this.m_HotSymbolTime; }
    }

    /// <summary>
    /// HotInset每次的奖励倍数
    /// </summary>
    public float V_HotSymbolBonusPer
    {
        get { return this.m_HotSymbolBonusPer; }
    }


    /// <summary>
    /// HotSymol中奖图标
    /// </summary>
    public int V_HotSymbolIcon
    {
        get { return this.m_HotSymbolIcon; }
    }

    /// <summary>
    /// HotInset出现的地方
    /// </summary>
    public List<int> V_HotSymbolPos
    {
        get { return this.m_HotSymbolPos; }
    }

    /// <summary>
    /// HotInset出现的实际分数
    /// </summary>
    public float V_HotSymbolBonus
    {
        get { return this.m_HotSymbolBonus; }
    }

    /// <summary>
    /// BonusInset出现的地方
    /// </summary>
    public List<int> V_PositionBonusPos
    {
        get { return this.m_PositionBonusPos; }
    }

    /// <summary>
    /// ScattarExtra出现的地方
    /// </summary>
    public List<string> V_ScattarExtraPos
    {
        get { return this.m_ScattarExtraPos; }
    }



    /// <summary>
    /// ScattarExtra出现的地方的对应次数
    /// </summary>
    public Dictionary<string, string> V_ScattarExtraNum
    {
        get { return this.m_ScattarExtraNum; }
    }

    /// <summary>
    /// ExpandSmall出现时显示的具体数字
    /// </summary>
    public long V_PositionBonusBonus
    {
        get { return this.m_PositionBonusBonus; }
    }

    /// <summary>
    /// ExpandSmall奖励的倍数
    /// </summary>
    public float V_PositionBonusBonusOne
    {
        get { return this.m_PositionBonusBonusOne; }
    }

    /// <summary>
    /// 标记position出现
    /// </summary>
    public bool V_IfPositionBonusOnce
    {
        get { return this.m_IfPositionBonusOnce; }
        set { this.m_IfPositionBonusOnce = value; }
    }


    /// <summary>
    /// 指南针出现的起始位置
    /// </summary>
    public int V_CompassWildStartPos
    {
        get { return this.m_CompassWildStartPos; }
    }

    /// <summary>
    /// Wild符号出现
    /// </summary>
    public bool V_IfUseWild
    {
        get { return this.m_IfUseWild; }
        set { this.m_IfUseWild = value; }
    }
    public bool V_IfUseCoin
    {
        get { return this.m_IfUseCoin; }
        set { this.m_IfUseCoin = value; }
    }

    /// <summary>
    /// 使用DoubleCoin是结果
    /// </summary>
    public int V_UseDoubleCoinResult
    {
        get { return this.m_UseDoubleCoinResult; }
        set { this.m_UseDoubleCoinResult = value; }
    }

    /// <summary>
    /// 使用添加时的Wild替换的正确类型的结果集合
    /// </summary>
    public List<int> V_UseWildResult
    {
        get { return this.m_UseWildResult; }
        set { this.m_UseWildResult = value; }
    }


    /// <summary>
    /// 是否使用WildProp
    /// </summary>
    public bool V_IfWildProp
    {
        get { return this.m_IfWildProp; }
        set { this.m_IfWildProp = value; }
    }

    /// <summary>
    /// 指南针使用的方向显示
    /// </summary>
    public int V_CompassWildDir
    {
        get { return this.m_CompassWildDir; }
    }

    public List<int> V_CompassWildEndPos
    {
        get { return this.m_CompassWildEndPos; }
    }

    public List<int> V_NtoNWildStartPos
    {
        get { return this.m_NtoNWildStartPos; }
    }

    public List<int> V_NtoNWildEndPos
    {
        get { return this.m_NtoNWildEndPos; }
    }


    /// <summary>
    /// 标记是否需要重新滚动
    /// </summary>
    public bool V_IfRespin
    {
        get { return this.m_IfRespin; }
        set { this.m_IfRespin = value; }
    }

    /// <summary>
    /// 表示是否需要重新旋转
    /// </summary>
    public int V_RespinNum
    {
        get { return this.m_RespinNum; }
        set { this.m_RespinNum = value; }
    }

    /// <summary>
    /// Reroll的总次数
    /// </summary>
    public int V_RespinAll
    {
        get{return this.m_RespinAll;}
        set { this.m_RespinAll = value; }
    }

    /// <summary>
    /// 旋转动画数据字典
    /// </summary>
    public Dictionary<int ,List<int>> V_RespinAnim
    {
        get { return this.m_RespinAnim; }
    }

    /// <summary>
    /// 检查是否存在于数组中
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool F_IsExitsSlotsType(EM_SlotsGameStyle type)
    {
        // Compares the enum's integer as text, so a style with value 3 matches the entry "3" in
        // the mission's SlotsType strings.
        string strType = ((int)type).ToString();
        if (m_NowMission.SlotsType.Count > 0 && m_NowMission.SlotsType.Contains(strType))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 支持执行多个特殊图标和动画
    /// </summary>
    private void CheckSpecAndShow2()
    {
        //当前玩法是否开启特殊型排列组合，如果开启再继续执行，反之无视执行
        if (this.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeNotLongIcon != String.Empty)
            {
                // && binds tighter than ||, so this reads as (not NewFreeSpin2 and StartFreeSpin)
                // or FirstEndFreeSpin. When it is true the long-icon check is skipped during free
                // spins.
                if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin ||
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                {

                }
                else
                {
                    this.CheckLongIcon2();
                }
            }
            else
            {
                // With no free-spin exception set, the long-icon check always runs for LongIcon
                // missions.
                this.CheckLongIcon2();
            }
        }
    }
    //官方图片的资源
    private void ReadPlayTableConfig()
    {
        // A null result means the mission has no PlayTable text, and then all five art names
        // become empty strings.
        string playTableXml = m_ControlMgr.m_ResHelper.F_GetStringInResPack(m_NowMission.name, "PlayTable");
        if (playTableXml != null)
        {
            this.m_xmlDoc.LoadXml(playTableXml);
            XmlNodeList xnl = this.m_xmlDoc.SelectNodes("root/PlayTable");
            if (xnl != null && xnl.Count > 0)
            {
                // Each node overwrites the same fields, so only the last PlayTable node's values
                // remain. A node missing any of the five attributes makes Attributes[...] null and
                // throws on .Value.
                for (int i = 0; i < xnl.Count; i++)
                {
                    m_PlayerTable.BackGround = xnl[i].Attributes["BackGround"].Value;
                    m_PlayerTable.BG         = xnl[i].Attributes["BG"].Value;
                    m_PlayerTable.End        = xnl[i].Attributes["End"].Value;
                    m_PlayerTable.Left       = xnl[i].Attributes["Left"].Value;
                    m_PlayerTable.Right      = xnl[i].Attributes["Right"].Value;
                }
            }
        }
        else
        {
            // Parsed XML with no PlayTable nodes skips both branches, so the earlier table values
            // stay in place.
            m_PlayerTable.BackGround = string.Empty;
            m_PlayerTable.BG = string.Empty;
            m_PlayerTable.End = string.Empty;
            m_PlayerTable.Left = string.Empty;
            m_PlayerTable.Right = string.Empty;
        }
    }

}
