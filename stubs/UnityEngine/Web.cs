// Stand-in for the Unity engine (a host that cannot run here): requests to the game's server and
// PlayerPrefs. Every request goes to the setting GAME_SERVER, never to the host written in a script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        internal readonly Task<string> task;

        public WWW(string url) => task = client.GetStringAsync(OnThisMachine(url));

        public WWW(string url, WWWForm form) => task = Post(OnThisMachine(url), new FormUrlEncodedContent(form.fields));

        public bool isDone => task.IsCompleted;

        public string text
        {
            get
            {
                if (error == null) return task.Result;
                Console.Error.WriteLine(error);
                return "";
            }
        }

        // null when the server answered, as in Unity
        public string error
        {
            get
            {
                Task.WaitAny(task);
                return task.IsCompletedSuccessfully ? null : task.Exception.InnerException.Message;
            }
        }

        static Uri OnThisMachine(string url) =>
            new Uri(new Uri(Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080"), new Uri(url).PathAndQuery);

        static async Task<string> Post(Uri url, HttpContent form)
        {
            // A reply with an error status still counts as answered here, because PostAsync does
            // not throw for it; Unity's WWW sets error for such a status.
            HttpResponseMessage response = await client.PostAsync(url, form);
            return await response.Content.ReadAsStringAsync();
        }
    }

    // Kept in one file between runs, as Unity keeps them; its path is the setting PLAYER_PREFS.
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYER_PREFS") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        static void Change(Action<Dictionary<string, string>> change)
        {
            Dictionary<string, string> prefs = Load();
            change(prefs);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static string GetString(string key) => Load().GetValueOrDefault(key, "");
        public static void SetString(string key, string value) => Change(prefs => prefs[key] = value);
        public static void DeleteKey(string key) => Change(prefs => prefs.Remove(key));
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }
}
