/*
 * Holds the state of a pick-style bonus mini game: its screen layout, the sequence of values each
 * pick reveals, and the running score. F_InitMiniGame loads the mission's GameSet XML from the
 * resource pack. A document whose root element is named root fills the fixed-layout
 * SelectLimtMiniGame; any other document fills the attribute tables of a MiniGameBase.
 * F_GetMiniGameInfo then posts a request, and MiniInfo_CallBack parses the XML reply into the pick
 * sequence, pick limit or per-scene lists, the won amount and the player's gold, then raises
 * miniGameOk. Each pick calls F_GetShowScore or F_GetGameSelNum, which walk m_PointSort in order
 * and add values to m_PlayerScore until the limit ends play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;

/// <summary>
/// Inherits DataBase, but the four overrides below are empty, so the mini-game state is filled only
/// by F_InitMiniGame, F_GetMiniGameInfo and the pick methods.
/// </summary>
public class RedoubleDB : DataBase
{
    /// <summary>
    /// Layout and asset settings read from the GameSet XML by GetMiniGameXml. One instance is
    /// reused across loads, so a field whose attribute is optional and has no else branch keeps the
    /// previous mission's value when that attribute is missing.
    /// </summary>
    public class SelectLimtMiniGame
    {
        //start popup
        public Vector2 startWinPos;
        public Vector2 startBtnPos;
        public Vector2 startInfoPos;
        /// <summary>
        /// Colours are stored as 0–1 floats after each 0–255 component from the XML is divided by
        /// 255.
        /// </summary>
        public Color SelectImgColor;
        public Color SelectFontColor;
        public Color NotPicksImgColor;
        public Color NotPicksFontColor;
        /// <summary>
        /// Empty until a startPopWin node with a PicksBtn attribute is loaded, and not cleared when
        /// a later one lacks it.
        /// </summary>
        public string StartBtnInfo = string.Empty;
        public string SelectPicks = string.Empty;
        public string NotPicks = string.Empty;
        //end popup
        public Vector2 endWinPos;
        public Vector2 endBtnPos;
        public Vector2 endInfoPos;
        public Vector2 endScorePos;
        //game panel
        public string ContentFails;
        public string ContentScore;
        public string ContentPicks;
        public string ContentMulti;
        /// <summary>
        /// Filled from comma-separated attribute values, one list entry per item.
        /// </summary>
        public List<string> CovertImgList;
        public List<string> ResultImgList;
        /// <summary>
        /// Per-slot positions, built by pairing the PosXList and PosYList entries by index.
        /// </summary>
        public List<Vector2> ContentInfo;
        /// <summary>
        /// Zoom factors parsed with invariant culture, so the XML uses a period as the decimal
        /// separator.
        /// </summary>
        public List<float> CovertImgZoom;
        public List<string> ContentImgList;
        public Color ScoreColor;
        public Color NotSelColor;
        public Vector2 UpLabPos;
        public Vector2 UpLabSize;
        public Vector2 CovertImgSize;
        public string LabFails = string.Empty;
        /// <summary>
        /// OpenAnim, LightLeft, LightRight and EndLight are reset to empty when their attribute is
        /// missing. ChangePicks and ChangeMutil both come from the optional AddNum node.
        /// </summary>
        public string OpenAnim = string.Empty;
        public string ChangePicks = string.Empty;
        public string ChangeMutil = string.Empty;
        public string LightLeft = string.Empty;
        public string LightRight = string.Empty;
        //info panel
        public Vector2 InfoPos;
        public Vector2 ScorePos;
        public Color LabColor;
        public Vector2 LabSize;
        //dead panel
        public Vector2 DeadPos;
        public Vector2 Err1;
        public Vector2 Err2;
        public Vector2 ErrInfo;
        public Color ErrInfoColor;
        public Vector2 ErrLabSize;
        public string EndLight = string.Empty;
        //multip
        public Vector2 MultipPos;
        public Color MultipColor;
        public Vector2 MultipSize;
    }


    //server return
    private int m_GetScoreNumTemp = 0;
    //wrong player not take all point,just this
    private int m_GetScoreNum = 0;
    /// <summary>
    /// 玩家当前选择收益
    /// </summary>
    private int m_PlayerScore = 0;

    //玩家的选择点,表示即将显示的点
    private int m_selectScore = 0;

    //游戏结束后 玩家翻开了几张选择
    private int m_errNum = 0;
    //temp score
    private int m_ShowPlayerMiniGameGet;
    /// <summary>
    /// This field and m_ShowPlayerMiniGameGet both start as the server's win value in
    /// MiniInfo_CallBack, and afterwards change only through their properties.
    /// </summary>
    private int m_ShowPlayerMiniGameGetSpc;
    //show is setted
    private List<string> m_PointSort = new List<string>();
    /// <summary>
    /// Count of picks made this round. It is compared against m_SelectMax before it is incremented,
    /// so a limit of N lets N + 1 picks add to the score.
    /// </summary>
    private int m_SelectTime = 0;
    /// <summary>
    /// Pick limit taken from the server's endFlag; F_GetGameSelNum can replace it when it reveals a
    /// P_ entry.
    /// </summary>
    private int m_SelectMax = 0;
    /// <summary>
    /// Once set, later picks still reveal values but no longer add them to m_PlayerScore.
    /// </summary>
    private bool m_isPlayEnd = false;

    //游戏场景名字
    private string m_MissionName = string.Empty;
    /// <summary>
    /// Set true by F_InitMiniGame; read and written through V_IsPlayedMiniGame.
    /// </summary>
    private bool m_IsPlayMiniGame = false;

    //当前游戏配置的dic
    private SelectLimtMiniGame m_miniGameInfo = new SelectLimtMiniGame();

    /// <summary>
    /// Shared by GetMiniGameXml and MiniInfo_CallBack. Each LoadXml replaces the previous contents,
    /// so nodes from one load must not be held across the other.
    /// </summary>
    private XmlDocument m_xmlDoc = new XmlDocument();

    /// <summary>
    /// 设置场景指定次数限制游戏数据
    /// </summary>
    private List<List<int>> m_ScencePoint = new List<List<int>>();
    /// <summary>
    /// Filled by ScenceSplitInfo: entry i of m_ScencePoint holds scene i's values, and entry i of
    /// m_ScenceErr holds its end number.
    /// </summary>
    private List<int> m_ScenceErr = new List<int>();

    /// <summary>
    /// Label strings for the remaining picks (formatted with n0) and the current multiplier (x
    /// followed by the number). Both are set from the server reply and updated by F_GetGameSelNum.
    /// </summary>
    public string V_LeftPicks = "0";
    public string V_LeftMutil = "x1";

    public RedoubleDB()
    {

    }

    public override void F_InitData()
    {

    }

    protected override void CheckAllDataReal()
    {

    }

    public override void F_GetGameDataFromServer()
    {

    }

    public override void F_ReSetData()
    {

    }
    /// <summary>
    /// 加载服务器小游戏配置
    /// </summary>
    public void F_InitMiniGame()
    {
        // The current mission from the slots data; its name selects the GameSet text in the
        // resource pack.
        m_MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        m_IsPlayMiniGame = true;
        // Must run before the server reply arrives, because MiniInfo_CallBack chooses its parsing
        // branch by whether this load left m_NewGameData null.
        GetMiniGameXml();
    }

    /// <summary>
    /// 获取游戏数据
    /// </summary>
    public void F_GetMiniGameInfo()
    {
        // Clears pick progress before the request, so the round starts from zero once the reply
        // fills the sequence.
        ResetGameInfo();
        NetManager.RequestCallbackStringTable del = MiniInfo_CallBack;
        Hashtable table = new Hashtable();
        // The request carries the mission Id as sid and the account from level data as aid; the
        // reply goes to MiniInfo_CallBack.
        table.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        table.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("speacial", table, del, false);
    }

    /// <summary>
    /// account server return
    /// <name>num</name>
    /// <endFlag>min or max</endFlag>
    /// <win>point</win>
    /// </summary>
    /// <param name="xml"></param>
    private void MiniInfo_CallBack(string xml)
    {
        // Expects a root element named result whose attributes carry the data. Malformed text
        // makes LoadXml throw before any event is sent.
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("result");
        if (node != null)
        {
            // For a NewGameRoot config, every result attribute is added to GameData. Its names
            // must differ from the keys already loaded from the game node, since Hashtable.Add
            // rejects an existing key.
            if (m_NewGameData != null)
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    m_NewGameData.GameData.Add(node.Attributes[i].Name, node.Attributes[i].Value);
                }
            }
            else
            {
                EM_MiniGameType type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.GameType;
                // Both types read num as the comma-separated pick sequence and endFlag as the pick
                // limit, for example num="10,0,5" and endFlag="1".
                if (type == EM_MiniGameType.Selectlimit || type == EM_MiniGameType.SelectSame)
                {
                    m_PointSort = new List<string>(node.Attributes["num"].Value.Split(','));
                    m_SelectMax = int.Parse(node.Attributes["endFlag"].Value);
                }
                else if (type == EM_MiniGameType.SelectMutli)
                {
                    m_PointSort = new List<string>(node.Attributes["num"].Value.Split(','));
                    m_SelectMax = int.Parse(node.Attributes["endFlag"].Value);
                    // Shows limit + 1 remaining picks because the limit check runs before the
                    // counter increments; endFlag 2 shows 3.
                    V_LeftPicks = (m_SelectMax + 1).ToString("n0");
                    V_LeftMutil = "x1";
                }
                else
                {
                    // Other old-style types use per-scene data. The lists are cleared first
                    // because ScenceSplitInfo only appends.
                    CleanScenceInfo();
                    ScenceSplitInfo(node.Attributes["num"].Value, node.Attributes["endFlag"].Value);
                }
            }

            // win is required in every reply that has a result element, and it seeds both display
            // totals.
            m_GetScoreNum = int.Parse(node.Attributes["win"].Value);
            m_ShowPlayerMiniGameGet = m_GetScoreNum;
            m_ShowPlayerMiniGameGetSpc = m_GetScoreNum;


            // gold is optional; when present, it overwrites the player's point total through the
            // level data.
            if (node.Attributes["gold"] != null)
            {
                long gold = long.Parse(node.Attributes["gold"].Value);
                m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(gold);
            }

            // Listeners receive 1 after a parsed reply and -1 when there is no result element.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameOk, "1", null);//1.success 
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameOk, "-1", null);//-1.fail
        }
    }

    /// <summary>
    /// Parses the mission's GameSet XML. A root element named root selects the fixed layout, read
    /// into m_miniGameInfo with most attributes required, since reading .Value of a missing one
    /// throws. Any other document is read as NewGameRoot: its game, start, box and end children
    /// become attribute tables, each with an optional numeric type.
    /// </summary>
    private void GetMiniGameXml()
    {
        string miniGameStr = m_ControlMgr.m_ResHelper.F_GetStringInResPack(m_MissionName, "GameSet");
        m_xmlDoc.LoadXml(miniGameStr);
        // Cleared here so that only the NewGameRoot branch leaves it non-null, which
        // MiniInfo_CallBack relies on.
        m_NewGameData = null;
        XmlNode bodyNode = m_xmlDoc.SelectSingleNode("root");
        if (bodyNode != null)
        {
            ResetGameInfo();
#region start panel && info
            //start win pos
            string[] pos = bodyNode["startPopWin"].Attributes["pos"].Value.Split(',');
            m_miniGameInfo.startWinPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            //start btn pos
            pos = bodyNode["startPopWin"].Attributes["StartBtn"].Value.Split(',');
            m_miniGameInfo.startBtnPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            //start up info pos
            pos = bodyNode["startPopWin"].Attributes["WinImg"].Value.Split(',');
            m_miniGameInfo.startInfoPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            // The picks fields are read only when PicksBtn exists, and in that case selImg and
            // NotSel are required as well.
            if (bodyNode["startPopWin"].Attributes["PicksBtn"] != null)
            {
                m_miniGameInfo.StartBtnInfo = bodyNode["startPopWin"].Attributes["PicksBtn"].Value;
                m_miniGameInfo.SelectPicks = bodyNode["startPopWin"].Attributes["selImg"].Value;
                m_miniGameInfo.NotPicks = bodyNode["startPopWin"].Attributes["NotSel"].Value;
                if (bodyNode["startPopWin"].Attributes["selImgColor"] != null)
                {
                    pos = bodyNode["startPopWin"].Attributes["selImgColor"].Value.Split(',');
                    // Components are 0–255, so "255,128,0" becomes (1, about 0.502, 0) with alpha
                    // 1.
                    m_miniGameInfo.SelectImgColor = new Color(float.Parse(pos[0]) / 255f, float.Parse(pos[1]) / 255f, float.Parse(pos[2]) / 255f, 1f);
                }
                else
                {
                    m_miniGameInfo.SelectImgColor = new Color(1f, 1f, 1f, 1f);
                }
                if (bodyNode["startPopWin"].Attributes["SelFontColor"] != null)
                {
                    pos = bodyNode["startPopWin"].Attributes["SelFontColor"].Value.Split(',');
                    m_miniGameInfo.SelectFontColor = new Color(float.Parse(pos[0]) / 255f, float.Parse(pos[1]) / 255f, float.Parse(pos[2]) / 255f, 1f);
                }
                else
                {
                    m_miniGameInfo.SelectFontColor = new Color(1f, 1f, 1f, 1f);
                }
                if (bodyNode["startPopWin"].Attributes["NotSelColor"] != null)
                {
                    pos = bodyNode["startPopWin"].Attributes["NotSelColor"].Value.Split(',');
                    m_miniGameInfo.NotPicksImgColor = new Color(float.Parse(pos[0]) / 255f, float.Parse(pos[1]) / 255f, float.Parse(pos[2]) / 255f, 1f);
                }
                else
                {
                    // Default grey: 184/255 is about 0.72 per channel.
                    m_miniGameInfo.NotPicksImgColor = new Color(184f/255f,184f/255f,184f/255f,1f);
                }
                if (bodyNode["startPopWin"].Attributes["NotSelFontColor"] != null)
                {
                    pos = bodyNode["startPopWin"].Attributes["NotSelFontColor"].Value.Split(',');
                    m_miniGameInfo.NotPicksFontColor = new Color(float.Parse(pos[0]) / 255f, float.Parse(pos[1]) / 255f, float.Parse(pos[2]) / 255f, 1f);
                }
                else
                {
                    m_miniGameInfo.NotPicksFontColor = new Color(184f / 255f, 184f / 255f, 184f / 255f, 1f);
                }
            }
#endregion
#region end popup data
            //end win pos
            pos = bodyNode["endPopWin"].Attributes["pos"].Value.Split(',');
            m_miniGameInfo.endWinPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            //end btn pos
            pos = bodyNode["endPopWin"].Attributes["StartBtn"].Value.Split(',');
            m_miniGameInfo.endBtnPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            //end up info
            pos = bodyNode["endPopWin"].Attributes["WinImg"].Value.Split(',');
            m_miniGameInfo.endInfoPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            //end score
            pos = bodyNode["endPopWin"].Attributes["scorePos"].Value.Split(',');
            m_miniGameInfo.endScorePos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
#endregion
#region game panel
            // X and Y lists are paired by index, with the count taken from the X list, so the Y
            // list needs at least as many entries. "10,20" and "5,6" give (10,5) and (20,6).
            string[] picksLab = bodyNode["gamePanel"].Attributes["PosXList"].Value.Split(',');
            string[] picksLabY = bodyNode["gamePanel"].Attributes["PosYList"].Value.Split(',');
            List<Vector2> tempList1 = new List<Vector2>();
            for (int i = 0; i < picksLab.Length; i++)
            {
                tempList1.Add(new Vector2(int.Parse(picksLab[i]), int.Parse(picksLabY[i])));
            }
            m_miniGameInfo.ContentInfo = tempList1;
            m_miniGameInfo.ContentFails = bodyNode["gamePanel"].Attributes["FailsImg"].Value;
            m_miniGameInfo.ContentScore = bodyNode["gamePanel"].Attributes["ScoreImg"].Value;
            // An absent PicksImg or MultiImg leaves the previous value in place.
            if (bodyNode["gamePanel"].Attributes["PicksImg"] != null)
            {
                m_miniGameInfo.ContentPicks = bodyNode["gamePanel"].Attributes["PicksImg"].Value;
            }
            if (bodyNode["gamePanel"].Attributes["MultiImg"] != null)
            {
                m_miniGameInfo.ContentMulti = bodyNode["gamePanel"].Attributes["MultiImg"].Value;
            }
            m_miniGameInfo.LabFails = bodyNode["gamePanel"].Attributes["falseLab"].Value;
            if (bodyNode["gamePanel"].Attributes["openAnim"] != null)
            {
                m_miniGameInfo.OpenAnim = bodyNode["gamePanel"].Attributes["openAnim"].Value;
            }
            else
            {
                m_miniGameInfo.OpenAnim = string.Empty;
            }
            picksLab = bodyNode["gamePanel"].Attributes["CovertImgList"].Value.Split(',');
            m_miniGameInfo.CovertImgList = new List<string>(picksLab);
            if (bodyNode["gamePanel"].Attributes["ResultImgList"] != null)
            {
                picksLab = bodyNode["gamePanel"].Attributes["ResultImgList"].Value.Split(',');
                m_miniGameInfo.ResultImgList = new List<string>(picksLab);
            }
            picksLab = bodyNode["gamePanel"].Attributes["CovertImgZoom"].Value.Split(',');
            m_miniGameInfo.CovertImgZoom = new List<float>();
            for (int i = 0; i < picksLab.Length; i++)
            {
                // Invariant culture makes "1.5" parse the same on any locale; the colour parsing
                // uses the current culture instead.
                m_miniGameInfo.CovertImgZoom.Add(float.Parse(picksLab[i], System.Globalization.CultureInfo.InvariantCulture));
            }
            picksLab = bodyNode["gamePanel"].Attributes["ContentImgList"].Value.Split(',');
            m_miniGameInfo.ContentImgList = new List<string>(picksLab);
            pos = bodyNode["gamePanel"].Attributes["Color"].Value.Split(',');
            m_miniGameInfo.ScoreColor = new Color(float.Parse(pos[0])/255f, float.Parse(pos[1]) / 255f, float.Parse(pos[2]) / 255f, 1f);
            pos = bodyNode["gamePanel"].Attributes["NotSelColor"].Value.Split(',');
            m_miniGameInfo.NotSelColor = new Color(float.Parse(pos[0]) / 255f, float.Parse(pos[1]) / 255f, float.Parse(pos[2]) / 255f, 1f);
            pos = bodyNode["gamePanel"].Attributes["UpLabPos"].Value.Split(',');
            m_miniGameInfo.UpLabPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            pos = bodyNode["gamePanel"].Attributes["UpLabSize"].Value.Split(',');
            m_miniGameInfo.UpLabSize = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            pos = bodyNode["gamePanel"].Attributes["CovertImgSize"].Value.Split(',');
            m_miniGameInfo.CovertImgSize = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            if (bodyNode["gamePanel"].Attributes["lightLeft"] != null)
            {
                m_miniGameInfo.LightLeft =  bodyNode["gamePanel"].Attributes["lightLeft"].Value;
            }
            else
            {
                m_miniGameInfo.LightLeft = string.Empty;
            }

            if (bodyNode["gamePanel"].Attributes["lightRight"] != null)
            {
                m_miniGameInfo.LightRight = bodyNode["gamePanel"].Attributes["lightRight"].Value;
            }
            else
            {
                m_miniGameInfo.LightRight = string.Empty;
            }
#endregion
#region dead panle
            pos = bodyNode["errPanel"].Attributes["pos"].Value.Split(',');
            m_miniGameInfo.DeadPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            pos = bodyNode["errPanel"].Attributes["err1Pos"].Value.Split(',');
            m_miniGameInfo.Err1 = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            pos = bodyNode["errPanel"].Attributes["err2Pos"].Value.Split(',');
            m_miniGameInfo.Err2 = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));

            // When scorePos is present, Color and Size must also exist on errPanel.
            if (bodyNode["errPanel"].Attributes["scorePos"] != null)
            {
                pos = bodyNode["errPanel"].Attributes["scorePos"].Value.Split(',');
                m_miniGameInfo.ErrInfo = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
                pos = bodyNode["errPanel"].Attributes["Color"].Value.Split(',');
                // The three-argument Color constructor sets alpha to 1, matching the explicit
                // alpha used elsewhere.
                m_miniGameInfo.ErrInfoColor = new Color(float.Parse(pos[0]) / 255, float.Parse(pos[1]) / 255, float.Parse(pos[2]) / 255);
                pos = bodyNode["errPanel"].Attributes["Size"].Value.Split(',');
                m_miniGameInfo.ErrLabSize = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            }
            if (bodyNode["errPanel"].Attributes["endLight"] != null)
            {
                m_miniGameInfo.EndLight = bodyNode["errPanel"].Attributes["endLight"].Value;
            }
            else
            {
                m_miniGameInfo.EndLight = string.Empty;
            }
#endregion
#region info panel
            pos = bodyNode["infoPanel"].Attributes["pos"].Value.Split(',');
            m_miniGameInfo.InfoPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            pos = bodyNode["infoPanel"].Attributes["scorePos"].Value.Split(',');
            m_miniGameInfo.ScorePos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            pos = bodyNode["infoPanel"].Attributes["Color"].Value.Split(',');
            m_miniGameInfo.LabColor = new Color(float.Parse(pos[0]) / 255, float.Parse(pos[1]) / 255, float.Parse(pos[2]) / 255);
            pos = bodyNode["infoPanel"].Attributes["Size"].Value.Split(',');
            m_miniGameInfo.LabSize = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
#endregion
#region multip panel
            // The multiplier panel is optional; without it, the Multip fields keep their earlier
            // values.
            if (bodyNode["MultipPanel"] != null)
            {
                pos = bodyNode["MultipPanel"].Attributes["pos"].Value.Split(',');
                m_miniGameInfo.MultipPos = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
                pos = bodyNode["MultipPanel"].Attributes["Color"].Value.Split(',');
                m_miniGameInfo.MultipColor = new Color(float.Parse(pos[0]) / 255, float.Parse(pos[1]) / 255, float.Parse(pos[2]) / 255);
                pos = bodyNode["MultipPanel"].Attributes["Size"].Value.Split(',');
                m_miniGameInfo.MultipSize = new Vector2(int.Parse(pos[0]), int.Parse(pos[1]));
            }
#endregion
#region change node
            // AddNum supplies Mutil and Picks together; without it, both are emptied.
            if (bodyNode["AddNum"] != null)
            {
                this.m_miniGameInfo.ChangeMutil = bodyNode["AddNum"].Attributes["Mutil"].Value;
                this.m_miniGameInfo.ChangePicks = bodyNode["AddNum"].Attributes["Picks"].Value;
            }
            else
            {
                this.m_miniGameInfo.ChangeMutil = string.Empty;
                this.m_miniGameInfo.ChangePicks = string.Empty;
            }
#endregion
        }
        #region new mini game
        else
        {
            // Created before any child is checked, so it is non-null even when none of game,
            // start, box or end exists.
            m_NewGameData = new MiniGameBase();
            bodyNode = m_xmlDoc.SelectSingleNode("NewGameRoot/game");
            if (bodyNode != null)
            {
                this.m_NewGameData.GameData = new Hashtable();
                for (int i = 0; i < bodyNode.Attributes.Count; i++)
                {
                    this.m_NewGameData.GameData.Add(bodyNode.Attributes[i].Name, bodyNode.Attributes[i].Value);
                }

                if (this.m_NewGameData.GameData.ContainsKey("type"))
                {
                    // type is stored as text, converted with Convert.ToInt32 and cast to the enum;
                    // "2" becomes the member whose value is 2.
                    this.m_NewGameData.GameType = (EM_MiniGameType)System.Convert.ToInt32(this.m_NewGameData.GameData["type"]);
                }
            }

            bodyNode = m_xmlDoc.SelectSingleNode("NewGameRoot/start");
            if (bodyNode != null)
            {
                this.m_NewGameData.StartData = new Hashtable();
                for (int i = 0; i < bodyNode.Attributes.Count; i++)
                {
                    this.m_NewGameData.StartData.Add(bodyNode.Attributes[i].Name, bodyNode.Attributes[i].Value);
                }

                if (this.m_NewGameData.StartData.ContainsKey("type"))
                {
                    this.m_NewGameData.StartType = (EM_GameStartWin)System.Convert.ToInt32(this.m_NewGameData.StartData["type"]);
                }
            }

            bodyNode = m_xmlDoc.SelectSingleNode("NewGameRoot/box");
            if (bodyNode != null)
            {
                this.m_NewGameData.BoxData = new Hashtable();
                for (int i = 0; i < bodyNode.Attributes.Count; i++)
                {
                    this.m_NewGameData.BoxData.Add(bodyNode.Attributes[i].Name, bodyNode.Attributes[i].Value);
                }

                if (this.m_NewGameData.BoxData.ContainsKey("type"))
                {
                    this.m_NewGameData.BoxType = (EM_GameBox)System.Convert.ToInt32(this.m_NewGameData.BoxData["type"]);
                }
            }

            bodyNode = m_xmlDoc.SelectSingleNode("NewGameRoot/end");
            if (bodyNode != null)
            {
                this.m_NewGameData.EndData = new Hashtable();
                for (int i = 0; i < bodyNode.Attributes.Count; i++)
                {
                    this.m_NewGameData.EndData.Add(bodyNode.Attributes[i].Name, bodyNode.Attributes[i].Value);
                }

                if (this.m_NewGameData.EndData.ContainsKey("type"))
                {
                    this.m_NewGameData.EndType = (EM_GameEndWin)System.Convert.ToInt32(this.m_NewGameData.EndData["type"]);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 玩家翻开的错误次数
    /// </summary>
    public int V_GetErrNum
    {
        // Counts picks that revealed 0, including those after play ended and those beyond the end
        // of the sequence.
        get
        {
            return m_errNum;
        }
    }
    /// <summary>
    /// website get all coins
    /// </summary>
    public int V_GetAllReward
    {
        // The same field that MiniInfo_CallBack fills from win.
        set
        {
            m_GetScoreNum = value;
        }
        get
        {
            return m_GetScoreNum;
        }
    }

    /// <summary>
    /// m_GetScoreNumTemp is read and written only through this property in this class.
    /// </summary>
    public int V_GetScoreNumTemp
    {
        set
        {
            m_GetScoreNumTemp = value;
        }
        get
        {
            return m_GetScoreNumTemp;
        }
    }
    /// <summary>
    /// player's current selection reward
    /// </summary>
    public int V_SelectReward
    {
        // Sum of the positive values revealed before play ended.
        get
        {
            return m_PlayerScore;
        }
    }

    /// <summary>
    /// Returns the shared instance itself, so callers see it overwritten by the next load.
    /// </summary>
    public SelectLimtMiniGame V_GetGamePos
    {
        get
        {
            return m_miniGameInfo;
        }
    }

    public int V_PlayMiniGameGet
    {
        get { return m_ShowPlayerMiniGameGet; }
        set { 
            m_ShowPlayerMiniGameGet = value;
        }
    }

    public int V_PlayMiniGameGetSpc
    {
        get { return m_ShowPlayerMiniGameGetSpc; }
        set { 
            m_ShowPlayerMiniGameGetSpc = value;
        }
    }

    public bool V_IsPlayedMiniGame
    {
        set
        {
            m_IsPlayMiniGame = value;
        }
        get
        {
            return m_IsPlayMiniGame;
        }
    }

    /// <summary>
    /// The current pick limit, which a P_ entry can change mid-round.
    /// </summary>
    public int V_StopGameStepNum
    {
        get
        {
            return m_SelectMax;
        }
    }
    /// <summary>
    /// Null after a fixed-layout config is loaded, non-null after a NewGameRoot config.
    /// </summary>
    private MiniGameBase m_NewGameData;

    public MiniGameBase V_NewMiniGameInfo
    {
        get
        {
            return m_NewGameData;
        }
    }

    /// <summary>
    /// Four sections of a NewGameRoot config, each a table of its XML attributes as strings plus
    /// the enum parsed from its type attribute. A missing section leaves its table null and its
    /// enum at the default.
    /// </summary>
    public class MiniGameBase
    {
        public EM_MiniGameType GameType;
        public Hashtable GameData;
        public EM_GameStartWin StartType;
        public Hashtable StartData;
        public EM_GameBox BoxType;
        public Hashtable BoxData;
        public EM_GameEndWin EndType;
        public Hashtable EndData;
    }

    /// <summary>
    /// reset data
    /// </summary>
    private void ResetGameInfo()
    {
        // Does not touch m_SelectMax, the scene lists or the reward fields; those come fresh from
        // the next server reply.
        m_PointSort.Clear();
        m_selectScore = 0;
        m_errNum = 0;
        m_PlayerScore = 0;
        m_SelectTime = 0;
        m_isPlayEnd = false;
    }

    /// <summary>
    /// Player input a number
    /// </summary>
    /// <returns></returns>
    public int F_GetShowScore()
    {
        // Reveals the next value of m_PointSort for the Selectlimit and SelectSame flow. With
        // "10,0,5" and limit 1, the first call returns 10 and the score becomes 10. The second
        // returns 0, counts an error and ends play. The third returns 5 without adding it.
        int score = 0;

        // Past the end of the sequence, the pick yields 0, which also counts as an error.
        if (m_selectScore < m_PointSort.Count)
        {
            score = int.Parse(m_PointSort[m_selectScore]);
            m_selectScore++;
        }

        if (!m_isPlayEnd)
        {
            m_PlayerScore += score;
        }

        if (score == 0)
        {
            m_errNum++;
        }

        if (m_SelectTime >= m_SelectMax)
        {
            m_isPlayEnd = true;
        }
        m_SelectTime++;
        // Sent on every pick after the counters update, so listeners read the new state.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameChange, null, null);
        return score;
    }

    /// <summary>
    /// 通过逗号分开每一个
    /// 通过|分开不同场景
    /// </summary>
    /// <param name="num"></param>
    /// <param name="end"></param>
    private void ScenceSplitInfo(string num, string end)
    {
        // '|' separates scenes and ',' separates values: num "1,2|3" with end "2|1" gives scenes
        // [1,2] and [3] with end numbers 2 and 1. Every piece must be an integer, so an empty
        // piece fails int.Parse.
        string[] scenceSplitArr = num.Split('|');

        for (int i = 0; i < scenceSplitArr.Length; i++)
        {
            List<int> temp = new List<int>();

            string[] subSplitArr = scenceSplitArr[i].Split(',');

            for (int a = 0; a < subSplitArr.Length; a++)
            {
                temp.Add(int.Parse(subSplitArr[a]));
            }

            m_ScencePoint.Add(temp);
        }

        scenceSplitArr = end.Split('|');

        for (int i = 0; i < scenceSplitArr.Length; i++)
        {
            m_ScenceErr.Add(int.Parse(scenceSplitArr[i]));
        }
    }

    /// <summary>
    /// get scence number
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public List<int> F_GetGameNumInfoByScence(int num)
    {
        // Returns the stored list itself, not a copy, and the next CleanScenceInfo empties it. An
        // out-of-range index gives null.
        if (num < m_ScencePoint.Count && num > -1)
        {
            return m_ScencePoint[num];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// get scence end number
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public int F_GEtGameEndInfoByScence(int num)
    {
        // An out-of-range index returns 0, which cannot be told apart from a stored 0.
        if (num < m_ScenceErr.Count && num > -1)
        {
            return m_ScenceErr[num];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// clean dic
    /// </summary>
    private void CleanScenceInfo()
    {
        // Inner lists are cleared too, so lists returned earlier by F_GetGameNumInfoByScence
        // become empty.
        for (int i = 0; i < m_ScencePoint.Count; i++)
        {
            m_ScencePoint[i].Clear();
        }

        m_ScencePoint.Clear();
        m_ScenceErr.Clear();
    }

    /// <summary>
    /// Reveals the next entry for the SelectMutli flow. M_n sets the multiplier label to xn and
    /// returns -1, and P_n replaces the pick limit with n and returns -2. Any other underscore pair
    /// returns 0, and a plain number is returned as is. Only positive values revealed before play
    /// ends are added to m_PlayerScore; the multiplier changes the label but is not applied to the
    /// sum here.
    /// </summary>
    public int F_GetGameSelNum()
    {
        int value = 0;
        if (m_selectScore < m_PointSort.Count)
        {
            string temp = m_PointSort[m_selectScore];
            string[] split = temp.Split('_');
            if (split.Length == 2)
            {
                if (split[0] == "M") //乘以
                {
                    V_LeftMutil = "x" + split[1];
                    value = -1;
                }
                else if (split[0] == "P")//选择数
                {
                    // Sets the limit outright rather than adding to it. A round that has already
                    // ended stays ended, since only ResetGameInfo clears m_isPlayEnd.
                    m_SelectMax = int.Parse(split[1]);
                    value = -2;
                }
            }
            else
            {
                value = int.Parse(temp);
            }
            m_selectScore++;
        }
        else
        {
            // Past the end of the sequence, the pick still counts and returns 0.
            Debug.LogError("当前选择次数大于可选次数");
        }

        if (!m_isPlayEnd && value > 0)
        {
            m_PlayerScore += value;
        }
        if (m_SelectTime >= m_SelectMax)
        {
            m_isPlayEnd = true;
        }
        m_SelectTime++;

        // Remaining picks after this one. With limit 2, the first pick leaves 2-1+1 = 2; if the
        // next pick reveals P_5, it shows 5-2+1 = 4. The value goes below zero if picks continue
        // after it reaches 0.
        V_LeftPicks = (m_SelectMax - m_SelectTime + 1).ToString("n0");
        return value;
    }
}
