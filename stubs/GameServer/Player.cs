// Stand-in for the game's HTTP server (not the real server): one player's state, in memory.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class Player
{
    public string id, userid, name, cash, email = "", phone = "";
    public int coin, exp, spin, spinsBought;
    public Dictionary<int, int> kills = new Dictionary<int, int>();
    public HashSet<string> rewards = new HashSet<string>();
    public List<JObject> mails = new List<JObject>();

    public JObject Info()
    {
        return new JObject { { "id", id }, { "name", name }, { "coin", coin }, { "cash", cash }, { "exp", exp.ToString() }, { "email", email }, { "phone", phone }, { "spin", spin.ToString() } };
    }
}
