/*
 * Holds the current machine and the state of one spin. Setting V_NowMission reads the machine's
 * pay table config. SlotsResult_CallBack clears the previous result, fills parallel lists from the
 * server XML, handles each special win and then sends slotsResultOk. F_SetPlayerBet and
 * costNeedUseInfo keep V_PlayCost in step with the bet and announce each change with
 * slotsInfoChange. Most other members are flags and values for individual machine features.
 */
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 老虎机数据：当前机器的配置、棋盘、摇奖结果和各玩法的数据
/// </summary>
public partial class SlotsMachineDB : DataBase
{
    public class JackPotData
    {
        public int JackPotGo;
        public int JackPotAll;
        public float JackPotValue;
    }

    public class DragonsData
    {
        public int DragonsIndex;
        public int DragonsAll;
        public int DragonsGo;
        public float DragonsBet;
    }

    /// <summary>
    /// 机器资源包中"PlayTable"的赔率表配置
    /// </summary>
    public class PlayTableData
    {
        public string BackGround = string.Empty;
        public string BG = string.Empty;
        public string End = string.Empty;
        public string Left = string.Empty;
        public string Right = string.Empty;
    }

    /// <summary>
    /// This field is public, so assigning it directly skips the pay table read that the
    /// V_NowMission setter does.
    /// </summary>
    public MissionDB.MissionInfo m_NowMission;
    private XmlDocument m_xmlDoc = new XmlDocument();
    private PlayTableData m_PlayerTable = new PlayTableData();

    //JackPot
    private List<int> m_JackPotPosData = new List<int>();
    private Dictionary<int, JackPotData> m_JackPotData = new Dictionary<int, JackPotData>();
    private bool m_IsJackPot;
    private float m_JackPotMinBet;
    private bool m_IsJackPotBonus;
    private bool m_IfJackPotMinBetStart;

    //Dragons
    private Dictionary<int, DragonsData> m_DragonsData = new Dictionary<int, DragonsData>();
    private List<int> m_DragonsPosList = new List<int>();
    private bool m_IsDragons;
    private float m_DragonsBonus;
    private float m_DragonsShowBonus;
    private int m_Dragon1Num;
    private int m_Dragon2Num;
    private int m_Dragon3Num;
    private int m_Dragon4Num;

    //掉落和道具
    private bool m_IfDropCollect;
    private bool m_IfCollectMissionBonus;
    private bool m_IfStartAddProp;
    private bool m_IfGuidProp;
    private string m_DropName = string.Empty;
    private int m_AddPropType;
    private int m_AddPropValue;

    //棋盘
    private int m_RowCount;
    private int m_RowPexL;
    private int m_RowPexW;
    private int m_IconInRowCount;
    private int m_AllIconCount;
    /// <summary>
    /// Holds the cell count of each row, in row order. F_GetRowFirstIndex and CheckLongIcon2 index
    /// it by row, so it must cover every row they are given.
    /// </summary>
    private List<int> m_IconEachRow = new List<int>();
    private List<int> m_AddIconEachRow = new List<int>();

    //中奖时间
    private long m_SmallWinTime;
    private long m_SmallSmallWinTime;
    private long m_TinyWinTime;
    private long m_TinyTinyWinTime;
    private long m_MidWinTime;
    private long m_MidMidWinTime;

    //摇奖结果
    private List<int> m_winNum = new List<int>();
    private List<int> m_winPoint = new List<int>();
    private List<int> m_winLine = new List<int>();
    private List<string> m_winLineBonus = new List<string>();
    private List<string> m_winLineList = new List<string>();
    /// <summary>
    /// Holds one icon id per cell, in the order of the result's icon attribute.
    /// </summary>
    private List<int> m_slotsIcon = new List<int>();

    //特殊中奖
    private List<int> m_speLine = new List<int>();
    private List<int> m_spePoint = new List<int>();
    private List<string> m_spePos = new List<string>();

    //追加图标
    private List<int> m_SlotsIconNumLow = new List<int>();
    private List<int> m_SlotsIconNumHigh = new List<int>();
    private List<string> m_AddIconOnce = new List<string>();
    private string m_addIconBgDown = string.Empty;
    private Dictionary<int, int> m_AddIconDList = new Dictionary<int, int>();

    //HotSymbol
    private bool m_IfHotSymbol;
    private int m_HotSymbolTime;
    private int m_HotSymbolIcon;
    private float m_HotSymbolBonusPer;
    private float m_HotSymbolBonus;
    private List<int> m_HotSymbolPos = new List<int>();

    //PositionBonus和ScattarExtra
    private List<int> m_PositionBonusPos = new List<int>();
    private List<string> m_ScattarExtraPos = new List<string>();
    private Dictionary<string, string> m_ScattarExtraNum = new Dictionary<string, string>();
    private long m_PositionBonusBonus;
    private float m_PositionBonusBonusOne;
    private bool m_IfPositionBonusOnce;

    //Wild、金币和罗盘道具
    private int m_CompassWildStartPos;
    private int m_CompassWildDir;
    private int m_UseDoubleCoinResult;
    private bool m_IfUseWild;
    private bool m_IfUseCoin;
    private bool m_IfWildProp;
    private List<int> m_UseWildResult = new List<int>();
    private List<int> m_CompassWildEndPos = new List<int>();
    private List<int> m_NtoNWildStartPos = new List<int>();
    private List<int> m_NtoNWildEndPos = new List<int>();

    //Respin
    private bool m_IfRespin;
    private int m_RespinNum;
    private int m_RespinAll;
    private Dictionary<int, List<int>> m_RespinAnim = new Dictionary<int, List<int>>();

    //免费摇奖
    private string m_FreeNotLongIcon = string.Empty;
    private bool m_IsNewFreeSpin2;
    private bool m_IsStartFreeSpin;
    private bool m_FirstEndFreeSpin;

    /// <summary>
    /// 下一次结果中变成长图标的行
    /// </summary>
    public List<string> ExpandingRowListNext = new List<string>();

    /// <summary>
    /// 当前的机器，设置时读取机器资源包中的赔率表
    /// </summary>
    public MissionDB.MissionInfo V_NowMission
    {
        get { return m_NowMission; }
        set
        {
            // The field is assigned first so that ReadPlayTableConfig, called next, sees the new
            // machine.
            m_NowMission = value;
            ReadPlayTableConfig();
        }
    }

    public PlayTableData V_PlayerTable
    {
        get { return m_PlayerTable; }
    }

    public string V_FreeNotLongIcon
    {
        get { return m_FreeNotLongIcon; }
        set { m_FreeNotLongIcon = value; }
    }

    public bool V_IsNewFreeSpin2
    {
        get { return m_IsNewFreeSpin2; }
        set { m_IsNewFreeSpin2 = value; }
    }

    public bool V_IsStartFreeSpin
    {
        get { return m_IsStartFreeSpin; }
        set { m_IsStartFreeSpin = value; }
    }

    public bool V_FirstEndFreeSpin
    {
        get { return m_FirstEndFreeSpin; }
        set { m_FirstEndFreeSpin = value; }
    }

    /// <summary>
    /// 特殊中奖的个数
    /// </summary>
    public int V_SpeWinNum
    {
        // Special wins are counted by m_speLine, so this is 0 right after F_ReSetData.
        get { return m_speLine.Count; }
    }

    public override void F_ReSetData()
    {
        // Only the result lists are cleared; the bet, the feature flags and the machine stay as
        // they are.
        m_winNum.Clear();
        m_winPoint.Clear();
        m_winLine.Clear();
        m_winLineBonus.Clear();
        m_winLineList.Clear();
        m_slotsIcon.Clear();
        m_speLine.Clear();
        m_spePoint.Clear();
        m_spePos.Clear();
    }

    /// <summary>
    /// 服务器返回的摇奖结果：
    /// <result icon="每格的图标,…">
    ///   <line id="线号" num="图标个数" icon="图标id" bonus="奖励" list="格子,…"/>
    ///   <spec win="线号,图标id,格子_格子_格子"/>
    /// </result>
    /// </summary>
    public void SlotsResult_CallBack(string xml)
    {
        // Clearing first makes each result replace the last one instead of adding to it.
        F_ReSetData();
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        // Every comma-separated piece must be an integer. For example, "3,7,7" gives cells 0 to 2
        // the icons 3, 7 and 7.
        foreach (string icon in node.Attributes["icon"].Value.Split(','))
        {
            m_slotsIcon.Add(int.Parse(icon));
        }
        // Each line node adds one entry to all five line lists, which keeps them aligned by index.
        foreach (XmlNode line in node.SelectNodes("line"))
        {
            m_winLine.Add(int.Parse(line.Attributes["id"].Value));
            m_winNum.Add(int.Parse(line.Attributes["num"].Value));
            m_winPoint.Add(int.Parse(line.Attributes["icon"].Value));
            m_winLineBonus.Add(line.Attributes["bonus"].Value);
            m_winLineList.Add(line.Attributes["list"].Value);
        }
        foreach (XmlNode spec in node.SelectNodes("spec"))
        {
            SplitSpecWinStr(spec.Attributes["win"].Value);
            // This reads the last entry of m_spePoint, so SplitSpecWinStr must have appended one
            // for this spec.
            HandleSpecialInfo(m_spePoint[m_spePoint.Count - 1]);
        }
        // It runs once, after all spec nodes, and the event then tells listeners that the result
        // is ready.
        CheckSpecAndShow2();
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsResultOk);
    }

    /// <summary>
    /// 长图标：下一次结果中要变长的行，整行都显示该行第一格的图标
    /// </summary>
    private void CheckLongIcon2()
    {
        foreach (string row in ExpandingRowListNext)
        {
            // Row names must parse as integer row indexes. This needs m_slotsIcon to already hold
            // the result.
            int r = int.Parse(row);
            int first = F_GetRowFirstIndex(r);
            for (int i = first; i < first + m_IconEachRow[r]; i++)
            {
                // For example, with rows of 3 cells, row "1" starts at cell 3, and cells 3, 4 and
                // 5 all take the icon of m_slotsIcon[3].
                m_slotsIcon[i] = m_slotsIcon[first];
            }
        }
    }

    /// <summary>
    /// 第Row行第一格的序号(格子按行编号)
    /// </summary>
    public int F_GetRowFirstIndex(int Row)
    {
        // Adds up the sizes of the earlier rows. For rows of 3, 4 and 3 cells, row 2 starts at 7
        // and row 0 at 0. A Row past the end of m_IconEachRow throws.
        int first = 0;
        for (int i = 0; i < Row; i++)
        {
            first += m_IconEachRow[i];
        }
        return first;
    }

    //下注和附加玩法
    /// <summary>
    /// 当前的下注倍数
    /// </summary>
    public float m_selMult = 1f;

    /// <summary>
    /// 免费摇奖前的下注倍数
    /// </summary>
    public float m_selMultLast = 1f;

    /// <summary>
    /// 免费摇奖中使用的下注倍数，0为不换
    /// </summary>
    public float FreeSpinMult;

    /// <summary>
    /// 收集条：本次收集图标的格子、收集的进度、奖励的档位(1到5)和奖励的金币
    /// </summary>
    public List<string> TopCollectIconPos = new List<string>();
    public float NowTopCollectNum;
    public float AllTopCollectNum = 1f;
    public int RewardTopCollectNum;
    public int StartRewardTopCollectNum;
    public long RewardCoins;

    public float V_SelMult
    {
        get { return m_selMult; }
    }

    /// <summary>
    /// 一次摇奖的花费：下注倍数 × 机器的OpenRule
    /// </summary>
    public long V_PlayCost { get; private set; }

    /// <summary>
    /// 剩余的免费摇奖次数
    /// </summary>
    public int V_FreeSpinNum { get; set; }

    public EM_RewardStyle V_RewardStyle { get; set; }

    private string m_DiamondBarName = string.Empty;
    /// <summary>
    /// 收集条的样式("DiamondBar"、"ArcticBar"、"TellersBar"、"WalletBar"、"GeniesBar"、"HattersBar")和本次收集的格子
    /// </summary>
    public string V_DiamondBarName
    {
        get { return m_DiamondBarName; }
        set { m_DiamondBarName = value; }
    }
    private List<int> m_DiamondList = new List<int>();
    public List<int> V_DiamondList
    {
        get { return m_DiamondList; }
        // The setter replaces the whole list, so code holding the old reference no longer sees
        // changes made through the property.
        set { m_DiamondList = value; }
    }
    public int V_IconNowNum { get; set; }
    public int V_IconFullNum { get; set; }
    public int V_IconFullNumOld { get; set; }
    public float V_IconBonus { get; set; }

    private string m_JackPotBarName = string.Empty;
    public string V_JackPotBarName
    {
        get { return m_JackPotBarName; }
        set { m_JackPotBarName = value; }
    }
    private string m_AllJackPotBonusType = string.Empty;
    public string V_AllJackPotBonusType
    {
        get { return m_AllJackPotBonusType; }
        set { m_AllJackPotBonusType = value; }
    }

    private string m_BgTitle = string.Empty;
    /// <summary>
    /// 标题图片名，和轮换显示的标题图片名(逗号分隔)
    /// </summary>
    public string V_BgTitle
    {
        get { return m_BgTitle; }
        set { m_BgTitle = value; }
    }
    private string m_BgTitleList = string.Empty;
    public string V_BgTitleList
    {
        get { return m_BgTitleList; }
        set { m_BgTitleList = value; }
    }

    private List<string> m_UnicornMagicManList = new List<string>();
    /// <summary>
    /// 免费摇奖中固定的格子
    /// </summary>
    public List<string> V_UnicornMagicManList
    {
        get { return m_UnicornMagicManList; }
        set { m_UnicornMagicManList = value; }
    }

    /// <summary>
    /// 重新计算摇奖的花费，通知下注变化
    /// </summary>
    public void costNeedUseInfo()
    {
        // The cast truncates toward zero: a bet of 2.5 with OpenRule 3 costs 7. m_NowMission must
        // be set before this runs.
        V_PlayCost = (long)(m_selMult * m_NowMission.OpenRule);
        // Listeners get slotsInfoChange on every recompute, even when the cost has not changed.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.slotsInfoChange);
    }

    /// <summary>
    /// 玩家选择下注倍数
    /// </summary>
    public void F_SetPlayerBet(float Bet)
    {
        // The bet is stored before the recompute because costNeedUseInfo reads m_selMult.
        m_selMult = Bet;
        costNeedUseInfo();
    }

    //小游戏和弹窗
    private string m_SpinBonus2 = string.Empty;
    /// <summary>
    /// 选择框小游戏：背景音乐名(空为没有)，主图、各选择框(“|”分隔)和开场动画的位置("x,y,z")
    /// </summary>
    public string V_SpinBonus2
    {
        get { return m_SpinBonus2; }
        set { m_SpinBonus2 = value; }
    }
    private string m_SpinBonusMain = string.Empty;
    public string V_SpinBonusMain
    {
        get { return m_SpinBonusMain; }
        set { m_SpinBonusMain = value; }
    }
    private string m_SpinBonusBtn = string.Empty;
    public string V_SpinBonusBtn
    {
        get { return m_SpinBonusBtn; }
        set { m_SpinBonusBtn = value; }
    }
    private string m_SpinBonusAnim = string.Empty;
    public string V_SpinBonusAnim
    {
        get { return m_SpinBonusAnim; }
        set { m_SpinBonusAnim = value; }
    }

    private Dictionary<int, List<long>> m_SpinBonus = new Dictionary<int, List<long>>();
    /// <summary>
    /// 选择框小游戏的结果：[1]是依次翻开的数值；可以选的次数
    /// </summary>
    public Dictionary<int, List<long>> v_SpinBonus
    {
        get { return m_SpinBonus; }
        // Replacing the dictionary has the same effect as the list setters: earlier references no
        // longer track the property.
        set { m_SpinBonus = value; }
    }
    public int v_SpinBonusNum { get; set; }

    /// <summary>
    /// 跳跃的Wild：起点格子 → 跳到的"格子_类型"(逗号分隔)，青蛙的样式，免费摇奖中是否有加倍转盘(1有)
    /// </summary>
    public Dictionary<int, string> JumpWildIconPos = new Dictionary<int, string>();
    public int V_JumpWildNum { get; set; }
    public int V_JumpWildFreeSpinMult { get; set; }

    /// <summary>
    /// 转轴停止前最多等待的秒数
    /// </summary>
    public float StopSpinTime;

    private string m_SpecShowImg = string.Empty;
    /// <summary>
    /// 特殊规则弹窗：图片名和背景的透明度
    /// </summary>
    public string V_SpecShowImg
    {
        get { return m_SpecShowImg; }
        set { m_SpecShowImg = value; }
    }
    public float V_SpecShowTransparent { get; set; }
    public bool jackPotCollectFlag;
    public bool allJackPotPlaying;

    private string m_MiniGameNameEffOnce = string.Empty;
    /// <summary>
    /// 小游戏开场特效的序号(空为没有)
    /// </summary>
    public string V_MiniGameNameEffOnce
    {
        get { return m_MiniGameNameEffOnce; }
        set { m_MiniGameNameEffOnce = value; }
    }

    /// <summary>
    /// 五连的弹窗关闭时要先收起(上方还有显示)
    /// </summary>
    public bool V_IfTopFiveOfAKind { get; set; }

    private string m_EnterSound = string.Empty;
    /// <summary>
    /// 进入机器时的主题音乐，空为没有
    /// </summary>
    public string V_EnterSound
    {
        get { return m_EnterSound; }
        set { m_EnterSound = value; }
    }
}
