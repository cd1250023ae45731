// Stand-in for the game's HTTP server (not the real server): HttpListener on 127.0.0.1, state in
// memory, game data from gamedata.json beside it; each reply is computed from the state and the
// request, and refusals say why. Run: dotnet run --project stubs/GameServer -- PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

public class GameServer
{
    HttpListener listener;
    readonly JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gamedata.json")));
    readonly List<Player> players = new List<Player>();
    readonly Dictionary<string, int> bossValues = new Dictionary<string, int>();
    int nextMail = 1;

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        new GameServer().Start(port);
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/");
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public void Start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        listener.BeginGetContext(OnRequest, null);
    }

    public void Stop() { listener.Close(); }

    void OnRequest(IAsyncResult ar)
    {
        HttpListenerContext ctx;
        try { ctx = listener.EndGetContext(ar); listener.BeginGetContext(OnRequest, null); }
        catch (Exception) { return; }
        byte[] body;
        string path = ctx.Request.Url.AbsolutePath.Trim('/');
        if (path.StartsWith("img/"))
        {
            body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.jpg"));
            ctx.Response.ContentType = "image/jpeg";
        }
        else
        {
            string form = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            var q = System.Web.HttpUtility.ParseQueryString(form);
            JObject reply;
            lock (players) reply = Handle(path.Replace("api/", ""), k => q[k] ?? "");
            body = Encoding.UTF8.GetBytes(reply.ToString());
            ctx.Response.ContentType = "application/json";
        }
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    static JObject Refuse(string message) { return new JObject { { "ok", false }, { "message", message } }; }

    static JObject Ok(string message) { return new JObject { { "ok", true }, { "message", message } }; }

    public JObject Handle(string api, Func<string, string> arg)
    {
        if (api == "login") return Login(arg("userid"), arg("username"));
        if (api == "getboss") return GetBoss(arg("event"));
        if (api == "leaderboard") return Leaderboard(arg("kind"), arg("fish"));
        Player p = players.Find(x => x.id == arg("id"));
        if (p == null) return Refuse("Unknown player");
        switch (api)
        {
            case "userinfo": return new JObject { { "ok", true }, { "coin", p.coin.ToString() } };
            case "buyspin": return BuySpin(p, arg("count"));
            case "rename": return Rename(p, arg("name"));
            case "updateinfo": p.email = arg("email"); p.phone = arg("phone"); return Ok("Information updated");
            case "onlinereward": return OnlineReward(p, arg("minutes"));
            case "exchange": return Exchange(p, arg("type"), arg("value"), arg("telco"));
            case "mails": return new JObject { { "ok", true }, { "mails", new JArray(p.mails) } };
            case "readmail": return ReadMail(p, arg("mail"));
            case "deletemail": return p.mails.RemoveAll(m => (string)m["mail_id"] == arg("mail")) > 0 ? Ok("Mail deleted") : Refuse("No such mail");
            case "save": return Save(p, arg("score"), arg("kills"));
            case "killboss": return KillBoss(arg("userid"), arg("fish"));
            case "saveboss": return SaveBoss(arg("fish"), arg("value"));
        }
        return Refuse("Unknown call " + api);
    }

    JObject Login(string userid, string username)
    {
        if (userid == "") return Refuse("No user id");
        Player p = players.Find(x => x.userid == userid);
        if (p == null)
        {
            p = new Player { id = (players.Count + 1).ToString(), userid = userid, name = username, coin = (int)data["startCoin"], cash = (string)data["startCash"] };
            players.Add(p);
            JObject welcome = (JObject)data["welcome"];
            Mail(p, (string)welcome["title"], (string)welcome["message"], (int)welcome["coin"]);
        }
        return new JObject
        {
            { "ok", true }, { "player", p.Info() }, { "fish", data["fish"] }, { "guns", data["guns"] },
            { "exchange", data["exchange"] }, { "notice", data["notice"] }, { "mails", new JArray(p.mails) },
            { "wheel", new JObject(data["wheel"].Select((v, i) => new JProperty("c" + (i + 1), v))) },
            { "reward", new JObject(((JObject)data["rewards"]).Properties().Select(r => new JProperty("_" + r.Name + "p", r.Value))) }
        };
    }

    void Mail(Player p, string title, string message, int coin)
    {
        p.mails.Add(new JObject
        {
            { "mail_id", nextMail++ }, { "mail_title", title }, { "mail_message", message }, { "mail_coin", coin.ToString() },
            { "mail_readed", 0 }, { "mail_recieved", 0 }, { "mail_createday", DateTime.Now.ToString("yyyy-MM-dd") }
        });
    }

    JObject BuySpin(Player p, string count)
    {
        JToken price = data["spinPrices"][count];
        if (price == null) return Refuse("No spin package of " + count);
        if (p.coin < (int)price) return Refuse("Not enough coins: " + count + " spins cost " + price);
        p.coin -= (int)price;
        p.spin += int.Parse(count);
        p.spinsBought += int.Parse(count);
        JObject r = Ok("Bought " + count + " spins");
        r["coin"] = p.coin.ToString();
        r["spin"] = p.spin.ToString();
        return r;
    }

    JObject Rename(Player p, string name)
    {
        if (name == "" || name.Length > 16) return Refuse("A name has 1 to 16 characters");
        if (players.Any(x => x != p && x.name == name)) return Refuse("The name " + name + " is taken");
        p.name = name;
        JObject r = Ok("Your name is now " + name);
        r["name"] = name;
        return r;
    }

    JObject OnlineReward(Player p, string minutes)
    {
        JToken coins = data["rewards"][minutes];
        if (coins == null) return Refuse("No reward for " + minutes + " minutes");
        if (!p.rewards.Add(minutes)) return Refuse("The " + minutes + " minutes reward was paid already");
        p.coin += (int)coins;
        return Ok("Online " + minutes + " minutes: +" + coins);
    }

    JObject Exchange(Player p, string type, string value, string telco)
    {
        JToken option = data["exchange"].FirstOrDefault(o => (string)o["_type"] == type && (string)o["_value"] == value);
        JObject r;
        if (option == null) r = Refuse("No such gift");
        else if (int.Parse(p.cash) < (int)option["_minuscash"]) r = Refuse("Not enough cash");
        else if (p.coin < (int)option["_minuscoins"]) r = Refuse("Not enough coins");
        else
        {
            p.coin -= (int)option["_minuscoins"];
            p.cash = (int.Parse(p.cash) - (int)option["_minuscash"]).ToString();
            r = Ok("Gift " + value + " (" + telco + ") is on its way");
        }
        r["coin"] = p.coin.ToString();
        r["cash"] = p.cash;
        return r;
    }

    JObject Leaderboard(string kind, string fish)
    {
        int fishIndex = fish.StartsWith("fish") ? int.Parse(fish.Substring(4)) : 0;
        Func<Player, int> key = kind == "TopQuaySo" ? p => p.spinsBought : kind == "TopBanCaNhieuNhat" ? p => p.kills.GetValueOrDefault(fishIndex) : p => p.coin;
        var rows = players.OrderByDescending(key).Take(20).Select(p => new JObject
        {
            { "LB_userID", p.id }, { "LB_userName", p.name }, { "LB_coin", p.coin.ToString() }, { "LB_usingwheel", p.spinsBought.ToString() },
            { "LB_totalFishtype", p.kills.GetValueOrDefault(fishIndex).ToString() }, { "LB_exp", p.exp.ToString() }
        });
        return new JObject { { "ok", true }, { "rows", new JArray(rows) } };
    }

    JObject ReadMail(Player p, string mailId)
    {
        JObject mail = p.mails.Find(m => (string)m["mail_id"] == mailId);
        JObject r;
        if (mail == null) r = Refuse("No such mail");
        else if ((int)mail["mail_recieved"] == 1) r = Refuse("The coins of this mail were received already");
        else
        {
            p.coin += int.Parse((string)mail["mail_coin"]);
            mail["mail_recieved"] = 1;
            mail["mail_readed"] = 1;
            r = Ok("+" + mail["mail_coin"] + " coins");
        }
        r["coin"] = p.coin.ToString();
        return r;
    }

    JObject Save(Player p, string score, string kills)
    {
        p.coin = int.Parse(score);
        string[] counts = kills.Split(',', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < counts.Length; i++) p.kills[i + 1] = p.kills.GetValueOrDefault(i + 1) + int.Parse(counts[i]);
        return Ok("Saved " + p.coin);
    }

    JObject Boss(string key, string value)
    {
        JObject boss = (JObject)data["bosses"].FirstOrDefault(b => (string)b[key] == value);
        if (boss != null && !bossValues.ContainsKey((string)boss["fish"])) bossValues[(string)boss["fish"]] = (int)boss["value"];
        return boss;
    }

    JObject GetBoss(string eventType)
    {
        JObject boss = Boss("event", eventType);
        if (boss == null) return Refuse("No boss for event " + eventType);
        return new JObject
        {
            { "ok", true }, { "current", bossValues[(string)boss["fish"]].ToString() }, { "next", (string)boss["next"] },
            { "duration", (string)boss["duration"] }, { "max", (string)boss["max"] }
        };
    }

    JObject KillBoss(string userid, string fishId)
    {
        JObject boss = Boss("fish", fishId);
        Player killer = players.Find(x => x.id == userid);
        if (boss == null || killer == null) return Refuse("No such boss or player");
        Mail(killer, "Boss", "You killed the boss " + fishId, bossValues[fishId]);
        bossValues[fishId] = (int)boss["value"];
        return new JObject { { "ok", true }, { "name", killer.name }, { "security", Guid.NewGuid().ToString("N") } };
    }

    JObject SaveBoss(string fishId, string value)
    {
        if (Boss("fish", fishId) == null) return Refuse("No such boss");
        bossValues[fishId] = int.Parse(value);
        return new JObject { { "ok", true }, { "security", Guid.NewGuid().ToString("N") } };
    }
}
