/*
 * Holds MissionInfo, the settings the server sends for each machine. They are grouped by feature:
 * collect bar, jackpots, one-shot jackpot, wheel, multiplying wilds and Medusa.
 */
using System.Collections.Generic;

/// <summary>
/// 机器(关卡)配置
/// </summary>
public class MissionDB
{
    /// <summary>
    /// 一台机器的配置，由服务器下发
    /// </summary>
    public class MissionInfo
    {
        public int Id;
        /// <summary>
        /// PlayTableSon_pre uses this as the name of the machine's resource pack.
        /// </summary>
        public string name = string.Empty;
        public EM_MiniGameType GameType;
        public List<string> SlotsType = new List<string>();
        public string JackPot = string.Empty;

        /// <summary>
        /// 下注倍数换算成花费的倍数
        /// </summary>
        public int OpenRule = 1;

        //收集条：已收集、收集满的个数，奖励，各下注倍数下一个图标的价值
        public int IconNowNum;
        public int IconFullNum;
        public float IconBonus;
        public Dictionary<float, int> IconBet = new Dictionary<float, int>();
        public int RewardTopCollectNum;
        public float NowTopCollectNum;
        public float AllTopCollectNum = 1f;

        //JackPot：面板类型(0三个、1五个、2只有Grand)，奖池值，各奖池需要的下注倍数，可选的下注倍数
        public int AllJackPotPanelType;
        /// <summary>
        /// These arrays have fixed sizes: five pool values and five bets, then four bet choices and
        /// four add and base values. An index past these sizes throws.
        /// </summary>
        public long[] AllJackPot = new long[5];
        public float[] AllJackPotBet = new float[5];
        public float[] JackpotBet = new float[4];
        public long[] JackPotFourAdd = new long[4];
        public long[] JackPotFourBase = new long[4];

        //单次JackPot：Minor/Major/Grand(加上Base×花费)，本次中的奖，收集的格子和个数，中奖的线("线号-…")
        public long OnceMinor;
        public long OnceMajor;
        public long OnceGrand;
        public long OnceMinorBase;
        public long OnceMajorBase;
        public long OnceGrandBase;
        public long OnceRewardNum;
        public List<string> OnceCollectPos = new List<string>();
        public int OnceCollectNum;
        public string[] SuperJackpot = new string[0];

        //转盘：停在的结果(-1没有，0 wild、1 girl、2 man、3小游戏)，当前的免费摇奖类型，本次免费摇奖的["f类型", "格子,…", "倍数"]
        public int UnicornMagicType = -1;
        public string UnicornMagicFreeSpinNow;
        public string[] UnicornMagicFreeSpin;

        //加倍的Wild：格子和倍数
        public string[] AddMultWildPos;
        public string[] AddMultWildOtherPos;
        /// <summary>
        /// The multipliers are kept as text and default to "1".
        /// </summary>
        public string AddMultWildMult = "1";
        public string AddMultWildOtherMult = "1";

        //Medusa：锁定成大Wild的列和它们的名字，变长的列，小游戏的四个奖、依次翻开的图标("1"到"4")和赢得的奖
        public bool HasMedusaRespin;
        public string[] MedusaRespinLockPos;
        public List<string> runRowName = new List<string>();
        public string[] ExpandingRowArr;
        public string[] MedusaGameAllBouns;
        public string[] MedusaGameClick;
        public string MedusaGameBouns;

        /// <summary>
        /// 免费摇奖的加倍转盘停在的倍数，0为没有
        /// </summary>
        public int JumpFreespinMult;
    }
}
