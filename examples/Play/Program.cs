/*
 * Plays the Unity engine's part as host: registers the four scenes, loads the first one and reads
 * commands, one a line, from standard input (see README.md): wait S, tap NAME, key KEY, show,
 * show NAME, prefs. Lines starting with # are comments.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // Invariant culture on every thread makes wait's float parsing and the printed vectors and
        // numbers use a dot, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // One frame is run after loading and before the first command is read, so the loaded scene
        // has had an update before anything is sent to it.
        Application.LoadLevel("LoadingScreen");
        Application.RunFrame();
        string line;
        // Commands run until standard input ends; ReadLine gives null then, which ends Main.
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting at the first space only keeps everything after it as one argument, so a
            // name with spaces survives; both parts are trimmed, so extra spaces around the
            // argument do no harm.
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : null;
            // Blank lines and lines starting with # are skipped with no output at all.
            if (words[0] == "" || words[0].StartsWith("#")) continue;
            // A missing, unparsable or negative time fails this test and falls through to unknown
            // command.
            if (words[0] == "wait" && float.TryParse(argument, out float seconds) && seconds >= 0)
            {
                // A frame stands for 1/60 s here: wait 1.5 runs 90 frames, and wait 0 runs none
                // but still answers.
                for (int frame = 0; frame < Math.Round(seconds * 60); frame++) Application.RunFrame();
                Console.WriteLine("waited " + argument + " s");
            }
            else if (words[0] == "tap" && argument != null)
            {
                // GameObject.Find sees active objects only, so a hidden button cannot be tapped;
                // show NAME still finds it.
                GameObject target = GameObject.Find(argument);
                if (target == null)
                {
                    Console.WriteLine("error: no active object named " + argument);
                    continue;
                }
                // The tap goes to Input at the object's position for the next frame, and running
                // exactly that one frame delivers it.
                Input.SetNextFrame(true, target.transform.position, KeyCode.None);
                Application.RunFrame();
                Console.WriteLine("tapped " + argument);
            }
            else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key) && key != KeyCode.None)
            {
                // A key press keeps the current pointer position and marks no tap; KeyCode.None
                // and names Enum.TryParse rejects (it is case-sensitive here) fall through to
                // unknown command.
                Input.SetNextFrame(false, Input.mousePosition, key);
                Application.RunFrame();
                Console.WriteLine("pressed " + key);
            }
            else if (words[0] == "show" && argument == null)
            {
                Console.WriteLine("scene: " + Scenes.current);
                // FindObjectsOfTypeAll returns inactive objects too, so the filter keeps only
                // shown texts; newlines are escaped so each text stays on one output line.
                foreach (OTTextSprite text in Resources.FindObjectsOfTypeAll<OTTextSprite>().Where(t => t.gameObject.activeInHierarchy))
                    Console.WriteLine(text.gameObject.name + ": " + text.text.Replace("\n", "\\n"));
            }
            else if (words[0] == "show")
            {
                // Unlike tap, this searches inactive objects as well; with duplicate names only
                // the first one found is reported.
                Transform found = Resources.FindObjectsOfTypeAll<Transform>().FirstOrDefault(t => t.gameObject.name == argument);
                // Objects without an OT component print only activity and their position with z
                // dropped; sprites that are not OTSprite report alpha 1, and non-animating ones an
                // empty frameset.
                OTObject o = found == null ? null : found.GetComponent<OTObject>();
                if (found == null) Console.WriteLine("error: no object named " + argument);
                else if (o == null) Console.WriteLine(argument + ": active " + found.gameObject.activeInHierarchy + ", position " + (Vector2)found.position);
                else Console.WriteLine(argument + ": active " + found.gameObject.activeInHierarchy + ", position " + o.position + ", size " + o.size
                    + ", alpha " + (o is OTSprite s ? s.alpha : 1) + ", rotation " + o.rotation
                    + ", frameset " + (o is OTAnimatingSprite a ? a.animationFrameset : ""));
            }
            else if (words[0] == "prefs")
            {
                // Without PLAYERPREFS the file name is relative to the working directory; a
                // missing file prints nothing.
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
                foreach (string pref in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) Console.WriteLine(pref);
            }
            else Console.WriteLine("error: unknown command: " + line.Trim());
        }
    }
}
