// Stand-in for the game's server (a game's server is not rebuilt): the pages under /cot/ that the
// scripts post to, answering in plain text, with the players kept in memory for one run.
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web;

namespace GameServer;

public class Village
{
    public int id;
    public string name = "", email = "", password = "";
    // main, wood, mine, mud, farm, smith, market, barracks, stable, worship, store, wall
    public double[] levels = Enumerable.Repeat(1.0, 12).ToArray();
    // wood, wood2, iron, iron2, mud, mud2, farm, farm2: per resource the amount spent and the amount stored
    public double[] resources = { 0, 500, 0, 500, 0, 500, 0, 15 };
    public DateTime[] clocks = Enumerable.Repeat(DateTime.UtcNow, 4).ToArray();
    // spear, sword, axe, archer, scout, light cav, mount cav, heavy cav
    public double[] soldiers = new double[8];
    // sw, ax, ar, lc, mc, hc
    public double[] research = new double[6];
    public int lostDefences, lostAttacks;
}

public class Server
{
    static readonly string[] buildings = { "main", "wood", "iron", "mud", "farm", "smith", "market", "barracks", "stable", "worship", "store", "wall" };
    static readonly string[] resources = { "wood", "wood2", "iron", "iron2", "mud", "mud2", "farm", "farm2" };
    static readonly string[] clocks = { "woodTime", "ironTime", "mudTime", "farmTime" };
    static readonly string[] soldiers = { "spearman", "swordman", "axeman", "archer", "scout", "light_cav", "mount_cav", "heavy_cav" };
    static readonly string[] research = { "sw_researched", "ax_researched", "ar_researched", "lc_researched", "mc_researched", "hc_researched" };

    public readonly List<Village> players = new();
    readonly HttpListener listener = new();
    Village current;

    public Server(string address) => listener.Prefixes.Add(address.TrimEnd('/') + "/");

    public string Address => listener.Prefixes.First();

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() => listener.Close();

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext call;
            try { call = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body = new StreamReader(call.Request.InputStream).ReadToEnd();
            string page = Path.GetFileName(call.Request.Url.AbsolutePath);
            string answer;
            try { answer = Answer(page, HttpUtility.ParseQueryString(body)); }
            catch (Exception) { answer = "Fail"; }
            Console.WriteLine($"{page} -> {answer}");
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            call.Response.OutputStream.Write(bytes);
            call.Response.Close();
        }
    }

    static string Join(IEnumerable<double> values) => string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));

    static double Number(string value) => double.Parse(value, CultureInfo.InvariantCulture);

    Village ById(string id) => players.Find(p => p.id.ToString() == id);

    // A page that names no player acts for the player last named in a call.
    string Answer(string page, NameValueCollection form)
    {
        string name = form["playerUsername"] ?? form["username"];
        Village named = players.Find(p => p.name == name);
        if (named != null) current = named;
        Village player = current;
        switch (page)
        {
            case "signUp.php":
                if (named != null) return "Fail";
                current = new Village { id = players.Count + 1, name = name, email = form["playerEmail"], password = form["password"] };
                players.Add(current);
                return "Sucess";
            case "index.php":
                return named != null && named.password == form["password"] ? "Sucess" : "Fail";
            case "buildingsGet.php":
                return Join(player.levels.Concat(player.resources).Append(player.id));
            case "buildingsUpdate.php":
                for (int i = 0; i < buildings.Length; i++)
                    if (form[buildings[i] + "BuildingLvl"] is string level) player.levels[i] = Number(level);
                return "Sucess";
            case "getTime.php":
                return string.Join(",", player.clocks.Select(t => (int)(DateTime.UtcNow - t).TotalSeconds));
            case "resetTime.php":
                player.clocks[Array.IndexOf(clocks, form["reset"])] = DateTime.UtcNow;
                return "Sucess";
            case "updateResource.php":
                player.resources[Array.IndexOf(resources, form["resourcename"])] = Number(form["resourceValue"]);
                return "Sucess";
            case "soldiersGet.php":
                return Join(player.research);
            case "updateSoldiers.php":
                int soldier = Array.IndexOf(soldiers, form["soldiername"]);
                if (soldier >= 0) player.soldiers[soldier] += Number(form["soldierValue"]);
                else player.research[Array.IndexOf(research, form["soldiername"])] = Number(form["soldierValue"]);
                return "Sucess";
            case "soldiersGetNo.php":
                return Join(player.soldiers);
            case "soldiersGetNoDefend.php":
                return Join(ById(form["playerID"])?.soldiers ?? new double[8]);
            case "win.php":
                ById(form["playerid"]).lostDefences++;
                return "Sucess";
            case "defeat.php":
                player.lostAttacks++;
                return "Sucess";
        }
        return "Fail";
    }
}
