using System.Net;
using System.Net.Sockets;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test gets its own server stand-in, port and prefs file.
public sealed class Game : IDisposable
{
    static readonly HttpClient client = new();
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    readonly string address;
    public readonly Server server;

    public Game()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", address);
        Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
        server = new Server(address);
        server.Start();
    }

    // The Player's report, field by field.
    public static Dictionary<string, string> Run(params string[] args) =>
        Host.Run(args).Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Split(": ", 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");

    // The vector that follows a word in a field's line, e.g. "position (1, 2, 3)", to the third decimal.
    public static void AssertVector(string line, string word, params float[] expected)
    {
        string numbers = line.Split(word + " (")[1].Split(')')[0];
        float[] actual = numbers.Split(", ").Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(expected.Length, actual.Length);
        for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], actual[i], 3);
    }

    public Village Player(string name) => server.players.Single(p => p.name == name);

    public Village SignUpAndLogIn(string name)
    {
        Run("signUp", "username.text=" + name, "email.text=" + name + "@example.org", "password.text=secret", "signUpButtonTest");
        Run("loginphp", "usernameInput.text=" + name, "passwordInput.text=secret", "loginPHP");
        Run("checkLoginSC");
        return Player(name);
    }

    // A call to one of the server's own pages, fields as name=value.
    public string Post(string page, params string[] fields) =>
        client.PostAsync(address + "/cot/" + page, new FormUrlEncodedContent(fields.Select(f => f.Split('=', 2))
            .Select(f => KeyValuePair.Create(f[0], f[1])))).Result.Content.ReadAsStringAsync().Result;

    public void Dispose()
    {
        server.Stop();
        File.Delete(prefs);
    }
}
