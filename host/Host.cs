// The start: plays the Unity host's part. It builds the menu (0) and game (2) scenes in code, turns
// each typed line into the player's input, runs a frame after it and prints the screen.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Prints the menu once, then treats each typed line as one step and reprints the screen; the
    /// loop ends when Quit sets Application.quitting or when input ends and ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.Write(Screen());
        Stopwatch clock = Stopwatch.StartNew();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            // A step lasts the real time since the previous one, typing included, so waiting ten
            // seconds before a line moves the game timer on by about ten seconds.
            Step(line, (float)clock.Elapsed.TotalSeconds);
            clock.Restart();
            Console.Write(Screen());
        }
    }

    /// <summary>Registers the scenes, loads the menu and runs its first frame.</summary>
    public static void Start()
    {
        SceneManager.builders[0] = BuildMenu;
        SceneManager.builders[2] = BuildGame;
        SceneManager.LoadScene(0);
        // Runs Start, then an Update of zero seconds, on the scripts of active objects, so the
        // menu has its first state before anything is printed.
        MonoBehaviour.RunFrame(0);
    }

    /// <summary>
    /// A button's method name, "show NAME", "escape", "drag R1 C1 R2 C2" or nothing, then one
    /// frame of the given seconds.
    /// </summary>
    public static void Step(string line, float seconds)
    {
        // Words need single spaces between them, since Split keeps the empty strings between
        // doubled ones; a blank line passes every branch and only runs the frame.
        string[] words = line.Trim().Split(' ');
        // Escape reaches only this step's frame, as RunFrame clears Input.keyDown afterwards;
        // "show NAME" activates the first object of that name in the whole scene, inactive ones
        // included.
        if (words[0] == "escape")
            Input.keyDown = KeyCode.Escape;
        else if (words[0] == "show")
            GameObject.scene.First(g => g.name == words[1]).SetActive(true);
        else if (words[0] == "drag")
        {
            // The finger is then reported as mouse button 0 released, again for this one frame
            // only.
            Drag(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]), int.Parse(words[4]));
            Input.mouseButtonUp = 0;
        }
        else if (words[0] != "")
        {
            // A button is the first script on an active object, in scene order, with a public
            // parameterless method of that name; it runs before the frame, so the frame's Update
            // sees its effect.
            MonoBehaviour script = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
                .FirstOrDefault(s => s.GetType().GetMethod(words[0], Type.EmptyTypes) != null);
            if (script == null)
                Console.WriteLine("no button " + words[0]);
            else
                script.GetType().GetMethod(words[0], Type.EmptyTypes).Invoke(script, null);
        }
        MonoBehaviour.RunFrame(seconds);
    }

    /// <summary>The finger goes down on one cell and moves a cell at a time to the other.</summary>
    public static void Drag(int row, int column, int lastRow, int lastColumn)
    {
        // The drag goes to the first TouchController in the scene, which the game scene has, and
        // each cell is found by its row/column path.
        TouchController touch = GameObject.scene.Select(g => g.GetComponent<TouchController>()).First(t => t != null);
        touch.UpdateString(GameObject.Find(row + "/" + column));
        while (row != lastRow || column != lastColumn)
        {
            // Each coordinate moves at most one step toward its target, so a diagonal moves both
            // at once and an uneven drag bends: from 1 1 to 3 5 the cells are 2 2, 3 3, 3 4, 3 5.
            row += Math.Sign(lastRow - row);
            column += Math.Sign(lastColumn - column);
            touch.UpdateString(GameObject.Find(row + "/" + column));
        }
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("\nshows: " + string.Join(", ", GameObject.scene
            .Where(g => g.activeInHierarchy && (g.name.EndsWith("Canvas") || g.name == "List" || g.name == "Unlocks")).Select(g => g.name)) + "\n");
        // Pack lines appear only while List is active; [lock] and [logo] mark an active child,
        // since Find skips inactive objects.
        for (int i = 1; GameObject.Find("List") != null && i <= 9; i++)
            screen.AppendLine("Pack" + i + ": " + string.Join(" | ", new[] { "Heading", "Detail", "Text" }.Select(t => Text("Pack" + i + "/" + t)))
                + (GameObject.Find("Pack" + i + "Lock") != null ? " [lock]" : "") + (GameObject.Find("Pack" + i + "Logo") != null ? " [logo]" : ""));
        if (GameObject.Find("TextBlock") != null)
        {
            for (int row = 1; row <= 11; row++)
                screen.AppendLine(string.Join(" ", Enumerable.Range(1, 11).Select(column => Text(row + "/" + column + "/Text"))));
            screen.AppendLine("header: " + Text("Header") + "  found: " + Text("WordsFound") + "  time: " + Text("TimerText") + "  best: " + Text("BestTime"));
            // A word's white text color marks it as found.
            screen.AppendLine("words: " + string.Join(", ", GameObject.FindGameObjectsWithTag("Correct").Select(w => w.GetComponentInChildren<Text>())
                .Select(t => t.text + (t.color == Color.white ? " (found)" : ""))));
        }
        if (GameObject.Find("WinCanvas") != null)
            screen.AppendLine("stars: " + Enumerable.Range(1, 5).Count(i => GameObject.Find("Star" + i).GetComponent<Text>().color == Color.yellow));
        return screen.ToString();
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static GameObject Make(string name, GameObject parent, bool active, params Type[] components)
    {
        // The components are added in the constructor, so their Awake runs here, before the
        // parent, SetActive or any field the builder assigns; only Start, in the next frame, sees
        // that wiring.
        GameObject made = new GameObject(name, components);
        made.transform.SetParent(parent == null ? null : parent.transform);
        made.SetActive(active);
        return made;
    }

    static void BuildMenu()
    {
        GameObject main = Make("Main", null, true);
        GeneralScript general = main.AddComponent<GeneralScript>();
        BackButtonScript back = main.AddComponent<BackButtonScript>();
        back.WelcomeCanvas = Make("WelcomeCanvas", null, true);
        general.List = Make("List", back.WelcomeCanvas, true);
        general.Unlocks = Make("Unlocks", back.WelcomeCanvas, false);
        for (int i = 1; i <= 9; i++)
        {
            GameObject pack = Make("Pack" + i, general.List, true);
            foreach (string child in new[] { "Heading", "Detail", "Text" })
                Make(child, pack, true, typeof(Text));
            // Packs 1 to 3 get no lock or logo; for 4 to 9 the lock starts active and the logo
            // inactive, stored by name in GeneralScript's public fields.
            if (i < 4)
                continue;
            typeof(GeneralScript).GetField("Pack" + i + "Lock").SetValue(general, Make("Pack" + i + "Lock", pack, true));
            typeof(GeneralScript).GetField("Pack" + i + "Logo").SetValue(general, Make("Pack" + i + "Logo", pack, false));
        }
        back.SettingsCanvas = Make("SettingsCanvas", null, false, typeof(SettingsScript));
        back.ExitCanvas = Make("ExitCanvas", null, false);
        back.audioSource = main.AddComponent<AudioSource>();
        back.TapClip = new AudioClip { name = "Tap" };
        general.Store = Make("Store", null, true);
        // Ads_Script's Awake marks this object as kept, so it stays in GameObject.scene when the
        // game scene loads.
        general.Ads = Make("Ads", null, false, typeof(Ads_Script));
    }

    static void BuildGame()
    {
        GameObject main = Make("Main", null, true);
        ArrangeGrid grid = main.AddComponent<ArrangeGrid>();
        TouchController touch = main.AddComponent<TouchController>();
        grid.GameCanvas = touch.GameCanvas = Make("GameCanvas", null, true);
        grid.TextBlock = Make("TextBlock", grid.GameCanvas, true, typeof(VerticalLayoutGroup));
        for (int row = 1; row <= 11; row++)
        {
            // Rows are named 1 to 11 and stored in ArrangeGrid's fields Row1 to Row11; each cell
            // is named by its column and holds an Image with a Text child, giving the paths Screen
            // and Drag use.
            GameObject cells = Make(row.ToString(), grid.TextBlock, true, typeof(HorizontalLayoutGroup));
            typeof(ArrangeGrid).GetField("Row" + row).SetValue(grid, cells);
            for (int column = 1; column <= 11; column++)
                Make("Text", Make(column.ToString(), cells, true, typeof(Image)), true, typeof(Text));
        }
        grid.GridFont = new Font { name = "Grid" };
        grid.CorrectWordParent = Make("CorrectWordParent", grid.GameCanvas, true);
        grid.CorrectWord = Make("CorrectWord", grid.GameCanvas, false, typeof(Image));
        Make("Text", grid.CorrectWord, true, typeof(Text));
        grid.WordsFound = touch.WordsFound = Make("WordsFound", grid.GameCanvas, true, typeof(Text));
        grid.BestTime = Make("BestTime", grid.GameCanvas, true, typeof(Text));
        touch.headerText = Make("Header", grid.GameCanvas, true, typeof(Text)).GetComponent<Text>();
        touch.TimerText = Make("TimerText", grid.GameCanvas, true, typeof(Text), typeof(TimerScript));
        // The timer reads 0:00 until TimerScript's first Update.
        touch.TimerText.GetComponent<Text>().text = "0:00";
        touch.detectcolorparent = Make("DetectColorParent", grid.GameCanvas, true);
        touch.detectcolor = Make("detectcolor", touch.detectcolorparent, false, typeof(Image));
        touch.PauseMenuCanvas = Make("PauseMenuCanvas", null, false);
        touch.SettingsCanvas = Make("SettingsCanvas", null, false, typeof(SettingsScript));
        grid.WinCanvas = touch.WinCanvas = Make("WinCanvas", null, false);
        for (int i = 1; i <= 5; i++)
            Make("Star" + i, grid.WinCanvas, true, typeof(Text));
        touch.audioSource = main.AddComponent<AudioSource>();
        touch.TapClip = new AudioClip { name = "Tap" };
        touch.RightClip = new AudioClip { name = "Right" };
        touch.WrongClip = new AudioClip { name = "Wrong" };
        touch.Tada = new AudioClip { name = "Tada" };
    }
}
