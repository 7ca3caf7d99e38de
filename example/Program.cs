// The example's host: starts the game on the stand-in engine and is its keyboard and screen. It
// reads one command a line from standard input and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main registers the scene builders, loads the title scene and prints it after one frame, then
/// passes each input line to Run, which uses Act to hold keys or axes through Host for some frames
/// and release them afterwards. Screen reads back the state those frames left on the live objects.
/// </summary>
public static class Program
{
    public const string USAGE = "usage: press KEY [N] | move X Y N | type TEXT | wait N   (KEY: Space, Return, Escape)";

    public static void Main()
    {
        Scenes.Register();
        Host.Load("TitleScreen");
        // Load only builds the scene's objects; their Awake and Start run on a Step, so without
        // this frame the first screen would show labels that scripts have not yet filled.
        Host.Step();
        Console.Write(Screen());
        string line;
        // quitRequested is tested before reading, so no further line is read once a frame has
        // asked to quit; end of input also ends the loop.
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
            Console.Write(Run(line) ? Screen() : USAGE + "\n");
        if (Host.quitRequested)
            Console.WriteLine("The game quit.");
    }

    /// <summary>Carries out one command; false when it is not one.</summary>
    public static bool Run(string line)
    {
        // The scene's name from before the command; a change means the command's last frame loaded
        // another scene.
        string scene = Host.scene;
        bool done = Act(line.Trim());
        // A scene loaded by the last frame shows once its first frame has run.
        if (done && Host.scene != scene)
            Host.Step();
        return done;
    }

    private static bool Act(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The frame count when press has no count; a count of zero or less runs no frame at all.
        int frames = 1;
        float x, y;
        switch (words.FirstOrDefault())
        {
            // Enum.TryParse also takes numbers such as "7", which IsDefined then rejects, and
            // names must match case: "space" is not a key.
            case "press" when words.Length > 1 && words.Length < 4 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key)
                && (words.Length == 2 || int.TryParse(words[2], out frames)):
                Host.Press(key);
                // The key reads as just pressed only in the first of these frames and as held in
                // all of them, and is up again before the next command.
                Host.Step(frames);
                Host.Release(key);
                return true;
            // For example, "move 1 0 10" pushes right for ten frames, then both axes go back to 0.
            case "move" when words.Length == 4 && Number(words[1], out x) && Number(words[2], out y) && int.TryParse(words[3], out frames):
                Host.SetAxis("Horizontal", x);
                Host.SetAxis("Vertical", y);
                Host.Step(frames);
                Host.SetAxis("Horizontal", 0);
                Host.SetAxis("Vertical", 0);
                return true;
            case "type" when words.Length > 1:
                // The text goes to the first focused input field; with none, nothing changes, yet
                // the command still counts as done.
                InputField field = Host.objects.Select(go => go.GetComponent<InputField>()).FirstOrDefault(f => f != null && f.isFocused);
                if (field != null)
                    field.text += line.Substring(5).Trim();
                return true;
            case "wait" when words.Length == 2 && int.TryParse(words[1], out frames):
                Host.Step(frames);
                return true;
        }
        // A command that is unknown or malformed prints the usage line instead of the screen.
        return false;
    }

    private static bool Number(string word, out float value)
    {
        // The invariant culture makes "0.5" parse in any locale; values outside -1 to 1 are
        // refused, so "move 2 0 5" is not a command.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= -1 && value <= 1;
    }

    /// <summary>The scene's name, the shown texts and the shown sprites with where they stand.</summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + Host.scene + " ==\n");
        foreach (GameObject go in Host.objects.Where(go => go.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            InputField field = go.GetComponent<InputField>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            // Labels with no text yet are left out.
            if (text != null && !string.IsNullOrEmpty(text.text))
                screen.AppendLine(text.text);
            if (field != null)
                screen.AppendLine("> " + field.text + (field.isFocused ? "_" : ""));
            if (sprite != null && sprite.enabled)
            {
                Vector3 p = go.transform.position;
                float facing = go.transform.rotation.eulerAngles.z;
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.00}, {2:0.00}){3}", go.name, p.x, p.y,
                    Math.Round(facing) % 360 == 0 ? "" : string.Format(CultureInfo.InvariantCulture, ", facing {0:0}°", facing)));
            }
        }
        return screen.ToString();
    }
}
