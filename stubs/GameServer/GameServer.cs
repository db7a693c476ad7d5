// Stand-in for the game server: HTTP on 127.0.0.1, one POST a request (the path is the request's name, the
// parameters a form), answering in the XML the game parses, computed from a small state the host can seed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
    public class Gift
    {
        public int Index;
        public string GiftId;
        public string FromFBId;
        public bool CanBack;
        public int Type;
        public long Value;
    }

    /// <summary>A machine's pick game: the reveal order and the end flag, as the server decides them.</summary>
    public class MiniGame
    {
        public string Num;
        public string EndFlag;
    }

    public class FacebookBonus
    {
        public string Desc;
        public long Coins;
    }

    /// <summary>A Facebook friend of the player who plays the game.</summary>
    public class GameFriend
    {
        public string FBId;
        public string Nick;
        public int Level;
    }

    /// <summary>A player in a race.</summary>
    public class Racer
    {
        public string UserId;
        public string Nick;
        public long Pts;
        public string Avatar = "0";
        public string FBId = "0";
        public int VipLv;
        public int Multiply = 1;
    }

    public class Race
    {
        public int EndLenth;
        public int RaceLenth;
        public long Pool;
        public List<Racer> Racers = new List<Racer>();
        /// <summary>The reward of each rank from the first; the other ranks get nothing.</summary>
        public List<long> Rewards = new List<long>();
    }

    /// <summary>A gift or request in the player's bag; collecting or agreeing pays its coins.</summary>
    public class Bag
    {
        public int Id;
        public int Type;
        public int ValueType;
        public string FBId = "0";
        public string SendName = "", Msg = "", Btn = "", Btn2 = "", Rate = "", Value = "", BagBG = "";
        public long Coins;
    }

    public long Chips;
    public int SendGiftNum;
    public List<Gift> Gifts = new List<Gift>();
    public List<string> SentGiftTo = new List<string>();
    public List<string> Invited = new List<string>();
    public Dictionary<int, MiniGame> MiniGames = new Dictionary<int, MiniGame>();
    /// <summary>The player's Facebook bonus; null when there is none (expired or collected).</summary>
    public FacebookBonus FbBonus;
    public List<GameFriend> GameFriends = new List<GameFriend>();
    /// <summary>The race running now (null: none) and the race that ended last (its results).</summary>
    public Race RunningRace, LastRace;
    public List<Bag> Bags = new List<Bag>();

    public string Url { get; private set; }
    private HttpListener m_Listener;

    public void Start(int port = 0)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = "http://127.0.0.1:" + port + "/";
        m_Listener = new HttpListener();
        m_Listener.Prefixes.Add(Url);
        m_Listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_Listener.Close();
    }

    private void Serve()
    {
        while (m_Listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_Listener.GetContext(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            string answer;
            lock (this) answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), form);
            byte[] body = Encoding.UTF8.GetBytes(answer ?? string.Empty);
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Answer(string name, NameValueCollection form)
    {
        switch (name)
        {
            case "getGiftList":
                return "<root>" + string.Concat(Gifts.Select(g => string.Format(
                    "<gift index=\"{0}\" glid=\"{1}\" fid=\"{2}\" ptype=\"{3}\" value=\"{4}\" gtype=\"{5}\"/>",
                    g.Index, g.GiftId, g.FromFBId, g.CanBack ? 0 : 1, g.Value, g.Type))) + "</root>";
            case "getSendGift":
                if (SendGiftNum <= 0 || string.IsNullOrEmpty(form["fid"])) return "<result suc=\"1\"/>";
                SendGiftNum--;
                SentGiftTo.AddRange(form["fid"].Split(','));
                return "<result suc=\"0\"/>";
            case "getCollectGift":
                Gift gift = Gifts.FirstOrDefault(g => g.GiftId == form["gid"]);
                if (gift != null)
                {
                    Gifts.Remove(gift);
                    Chips += gift.Value;
                }
                return string.Format("<result suc=\"{0}\" plg=\"{1}\"/>", gift != null ? 0 : 1, Chips);
            case "isSendGift":
                return string.Format("<root><gif num=\"{0}\"/></root>", SendGiftNum);
            case "getInviteFriend":
                Invited.AddRange(form["invite"].Split(','));
                return "<result suc=\"0\"/>";
            case "speacial":
                MiniGame game;
                if (!MiniGames.TryGetValue(int.Parse(form["sid"]), out game)) return "<root/>";
                string[] scenes = game.Num.Split('|'), ends = game.EndFlag.Split('|');
                long win = scenes.Select((s, i) => Pay(s.Split(','), int.Parse(ends[i]))).Sum();
                Chips += win;
                return string.Format("<result num=\"{0}\" endFlag=\"{1}\" win=\"{2}\" gold=\"{3}\"/>", game.Num, game.EndFlag, win, Chips);
            case "getFacebookBonus":
                if (FbBonus == null) return "<result suc=\"1\"/>";
                return string.Format("<result suc=\"0\" desc=\"{0}\" coins=\"{1}\"/>", FbBonus.Desc, FbBonus.Coins);
            case "collectFacebookBonus":
                if (FbBonus == null) return "<result suc=\"1\"/>";
                long coins = FbBonus.Coins;
                Chips += coins;
                FbBonus = null;
                return string.Format("<result suc=\"0\" coins=\"{0}\" gold=\"{1}\"/>", coins, Chips);
            case "getFriendSort":
                return "<root>" + string.Concat(GameFriends.OrderByDescending(f => f.Level).Select(f => string.Format(
                    "<friend fid=\"{0}\" lv=\"{1}\" nick=\"{2}\"/>", f.FBId, f.Level, f.Nick))) + "</root>";
            case "getRaceInfo":
                string race = string.Empty;
                if (RunningRace != null)
                {
                    int count = RunningRace.Racers.Count;
                    int self = RunningRace.Racers.OrderByDescending(r => r.Pts).ToList().FindIndex(r => r.UserId == form["uid"]);
                    int near = Math.Max(0, Math.Min(self - 1, count - 3));
                    race = string.Format("<race end=\"{0}\" length=\"{1}\" pool=\"{2}\" pop=\"{3}\"/>", RunningRace.EndLenth, RunningRace.RaceLenth, RunningRace.Pool, count)
                        + Ranks("all", RunningRace, 0, Math.Min(count, RunningRace.Rewards.Count)) + Ranks("near", RunningRace, near, Math.Min(count, 3));
                }
                if (LastRace != null) race += Ranks("history", LastRace, 0, LastRace.Racers.Count);
                return "<root>" + race + "</root>";
            case "getBagList":
                return "<root>" + string.Concat(Bags.Select(b => string.Format("<bag id=\"{0}\" type=\"{1}\" vtype=\"{2}\" fbid=\"{3}\" name=\"{4}\""
                    + " msg=\"{5}\" msg2=\"{6}\" btn=\"{7}\" btn2=\"{8}\" rate=\"{9}\" value=\"{10}\" bg=\"{11}\"/>", b.Id, b.Type, b.ValueType,
                    b.FBId, b.SendName, b.Msg, b.Coins > 0 ? b.Coins.ToString() : "", b.Btn, b.Btn2, b.Rate, b.Value, b.BagBG))) + "</root>";
            case "getBagBonus":
                Bag bag = Bags.FirstOrDefault(b => b.Id.ToString() == form["id"]);
                if (bag != null)
                {
                    Bags.Remove(bag);
                    if (form["choice"] == "0") Chips += bag.Coins;
                }
                return string.Format("<result suc=\"{0}\" gold=\"{1}\"/>", bag != null ? 0 : 1, Chips);
        }
        return null;
    }

    /// <summary>The ranks first+1 … first+count of a race, best score first, with their rewards.</summary>
    private static string Ranks(string tag, Race race, int first, int count)
    {
        List<Racer> sorted = race.Racers.OrderByDescending(r => r.Pts).ToList();
        return string.Concat(Enumerable.Range(first, count).Select(i => string.Format(
            "<{0} rank=\"{1}\" pts=\"{2}\" reward=\"{3}\" nick=\"{4}\" uid=\"{5}\" avatar=\"{6}\" fbid=\"{7}\" vip=\"{8}\" mul=\"{9}\"/>",
            tag, i + 1, sorted[i].Pts, i < race.Rewards.Count ? race.Rewards[i] : 0, sorted[i].Nick, sorted[i].UserId, sorted[i].Avatar,
            sorted[i].FBId, sorted[i].VipLv, sorted[i].Multiply)));
    }

    /// <summary>
    /// What a pick game pays: picks are taken in order until the end flag's pick; a "P_n" token moves the end
    /// flag to n, an "M_k" token only shows a multiplier.
    /// </summary>
    private static long Pay(string[] tokens, int endFlag)
    {
        long win = 0;
        for (int pick = 0; pick < tokens.Length && pick <= endFlag; pick++)
        {
            string[] p = tokens[pick].Split('_');
            if (p.Length == 2)
            {
                if (p[0] == "P") endFlag = int.Parse(p[1]);
            }
            else win += long.Parse(tokens[pick]);
        }
        return win;
    }
}
