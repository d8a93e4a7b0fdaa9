using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

// Runs the game as examples/Play starts it: a child process fed command lines, each run on its own
// PlayerPrefs file and a fixed SEED.
static class Game
{
    public static readonly string Today = "lastReward=" + DateTime.UtcNow.Date.ToString(CultureInfo.InvariantCulture);
    // A player who has played before: no login pop-up, no daily reward, no tutorial.
    public static readonly string Known = "firstPlay=1\n" + Today + "\nlocalScore1=50\n";
    public const string ToGame = "wait 6.1\ntap playButton\ntap goButton\nwait 5.1\n";

    public static string NewPrefs(string lines = "")
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, lines);
        return file;
    }

    public static string Run(string commands, string prefs = "", string seed = "1", string users = null)
    {
        return RunOn(NewPrefs(prefs), commands, seed, users);
    }

    public static string RunOn(string prefsFile, string commands, string seed = "1", string users = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Play.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PLAYERPREFS"] = prefsFile;
        start.Environment["SEED"] = seed;
        if (users != null) start.Environment["FACEBOOK_USERS"] = users;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Replace("\r", "");
        }
    }

    public static string Repeat(string commands, int times)
    {
        return string.Concat(Enumerable.Repeat(commands, times));
    }

    // The last line that a show printed for NAME, without the name.
    public static string Last(string output, string name)
    {
        return All(output, name).Last();
    }

    public static string[] All(string output, string name)
    {
        return output.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).ToArray();
    }

    // x, y, width, height of the last "show NAME".
    public static float[] Box(string output, string name)
    {
        return Numbers(Last(output, name));
    }

    // x, y, width, height of a line that show NAME printed.
    public static float[] Numbers(string shown)
    {
        Match m = Regex.Match(shown, @"position \((\S+), (\S+)\), size \((\S+), (\S+)\)");
        return Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    public static string Pref(string prefsFile, string key)
    {
        return File.ReadAllLines(prefsFile).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).LastOrDefault();
    }
}
