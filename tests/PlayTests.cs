/*
 * Plays the game through Host the way a player would: a new instance per test points persistent
 * data at a fresh temporary folder, resets the preferences the menus read, captures console output
 * and starts the host. Tests then send named clicks, keys and drag lines through Host.Step, look
 * up scene objects with GameObject.Find, and read captured sound and ad messages through Said.
 * Line searches the 11 by 11 grid of cells named "row/column/Text" to turn a laid word into a drag
 * command, and some tests check best times stored through SqliteManager.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each job as a player goes through it: typed lines into the host's scenes and frames, with the
/// database in a new persistent data folder.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// Receives everything written to Console once the constructor redirects output; Said drains it
    /// so an assertion sees only what the steps since the last drain wrote.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public PlayTests()
    {
        // A new folder per instance, so whatever is stored under the persistent data path starts
        // empty for each test.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Reset so that WelcomeMenu's final check reflects only its own ExitConfirmed step.
        Application.quitting = false;
        // Sounds on and both flags at zero give the starting state the tests expect: Tap sounds
        // are heard and packs 4 and 7 start locked.
        PlayerPrefs.SetString("Sounds", "ON");
        PlayerPrefs.SetInt("LikeDone", 0);
        PlayerPrefs.SetInt("RateDone", 0);
        System.Console.SetOut(output);
        // Start comes after the preferences are set, and the pack test calls it again after
        // changing a flag so the rebuilt scene reads the new value.
        Host.Start();
    }

    static bool Shows(string name)
    {
        return GameObject.Find(name) != null;
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    /// <summary>Output written since the last call.</summary>
    string Said()
    {
        string said = output.ToString();
        // Emptying the underlying StringBuilder clears the writer in place, so Console keeps
        // writing into the same object.
        output.GetStringBuilder().Clear();
        return said;
    }

    static void StartGame()
    {
        // Clicks quick play up to 50 times until the game scene's TextBlock appears; if it never
        // appears the loop just stops and later assertions fail.
        for (int tries = 0; tries < 50 && !Shows("TextBlock"); tries++)
            Host.Step("QuickPlayClicked", 0);
    }

    /// <summary>
    /// Row and column steps for right, left, down, up and the four diagonals; (1, 1) moves down and
    /// to the right.
    /// </summary>
    static readonly (int down, int across)[] Directions = { (0, 1), (0, -1), (1, 0), (-1, 0), (1, 1), (-1, 1), (1, -1), (-1, -1) };

    /// <summary>The drag line over the word's first and last cells on the board, as the player reads it.</summary>
    static string Line(string word)
    {
        // Tries every cell as a start in every direction; a cell off the board is not found, so ?.
        // yields null and that placement fails. For example, "CAT" starting at row 2, column 3
        // with step (1, -1) gives "drag 2 3 4 1".
        for (int row = 1; row <= 11; row++)
            for (int column = 1; column <= 11; column++)
                foreach (var (down, across) in Directions)
                    if (Enumerable.Range(0, word.Length).All(i => GameObject.Find((row + i * down) + "/" + (column + i * across) + "/Text")?.GetComponent<Text>().text == word[i].ToString()))
                        return "drag " + row + " " + column + " " + (row + (word.Length - 1) * down) + " " + (column + (word.Length - 1) * across);
        return null;
    }

    static void Find(string word)
    {
        Host.Step(Line(word), 0);
    }

    [Fact]
    public void WelcomeMenu()
    {
        Host.Step("SettingsClicked", 0);
        Assert.True(Shows("SettingsCanvas") && !Shows("WelcomeCanvas"));
        Host.Step("CloseSettingsClicked", 0);
        Assert.True(Shows("WelcomeCanvas") && !Shows("SettingsCanvas"));
        Host.Step("SettingsClicked", 0);
        // The first escape closes settings; the second, from the welcome screen, opens the exit
        // prompt.
        Host.Step("escape", 0);
        Assert.True(Shows("WelcomeCanvas") && !Shows("SettingsCanvas"));
        Host.Step("escape", 0);
        Assert.True(Shows("ExitCanvas"));
        Host.Step("ExitCanceled", 0);
        Assert.False(Shows("ExitCanvas"));
        Host.Step("ExitConfirmed", 0);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void SoundsSwitchOffAndOn()
    {
        Host.Step("SettingsClicked", 0);
        Host.Step("SoundsClicked", 0);
        // Drops earlier output, including the click that switched sounds off, so the next check
        // covers only closing and reopening while sounds are off.
        Said();
        Host.Step("CloseSettingsClicked", 0);
        Host.Step("SettingsClicked", 0);
        Assert.DoesNotContain("sound: Tap", Said());
        Host.Step("SoundsClicked", 0);
        Host.Step("CloseSettingsClicked", 0);
        Assert.Contains("sound: Tap", Said());
    }

    [Fact]
    public void PackListShowsPacksAndLocks()
    {
        Assert.Contains("Pack1: NATURE | 2 Puzzles | 0/10\n", Host.Screen());
        Assert.Contains("Pack4: SPORTS | 2 Puzzles | 0/10 [lock]\n", Host.Screen());
        Host.Step("UnlocksClicked", 0);
        Assert.True(Shows("Unlocks") && !Shows("List"));
        Host.Step("ListClicked", 0);
        Assert.True(Shows("List") && !Shows("Unlocks"));
        // LikeDone unlocks only pack 4, and pack 7 stays locked until RateDone is set.
        PlayerPrefs.SetInt("LikeDone", 1);
        Host.Start();
        Assert.True(!Shows("Pack4Lock") && Shows("Pack4Logo") && Shows("Pack7Lock"));
        PlayerPrefs.SetInt("RateDone", 1);
        Host.Start();
        Assert.True(!Shows("Pack7Lock") && Shows("Pack7Logo"));
    }

    [Fact]
    public void QuickPlayLoadsAPuzzleOfMoreThanTwentyWords()
    {
        StartGame();
        Assert.True(Shows("TextBlock"));
        Assert.True(new SqliteManager().getwordsofpuzzle(PackSelection.puzzlename).Count > 20);
    }

    [Fact]
    public void BoardHoldsTheLaidWords()
    {
        StartGame();
        // One Correct-tagged label per picked word, while the stored puzzle holds more than 20
        // words.
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("Correct").Length);
        for (int row = 1; row <= 11; row++)
            for (int column = 1; column <= 11; column++)
                Assert.Matches("^[A-Z]$", Text(row + "/" + column + "/Text"));
        foreach (string word in ArrangeGrid.PickedWordsList)
            Assert.NotNull(Line(word));
        // 125 seconds is shown as 02:05 once scene 2 is reloaded and a frame has run.
        new SqliteManager().SetBestTime(PackSelection.puzzlename, "125");
        SceneManager.LoadScene(2);
        MonoBehaviour.RunFrame(0);
        Assert.Equal("02:05", Text("BestTime"));
    }

    [Fact]
    public void DragFindsALaidWordOnce()
    {
        StartGame();
        string word = ArrangeGrid.PickedWordsList[0];
        Find(word);
        // A second drag over the same word must not count again, and a two-cell drag at the corner
        // leaves the count at 1.
        Find(word);
        Assert.Equal("1 / 8", Text("WordsFound"));
        GameObject label = GameObject.FindGameObjectsWithTag("Correct").First(g => g.GetComponentInChildren<Text>().text == word);
        Assert.Equal(Color.white, label.GetComponentInChildren<Text>().color);
        Host.Step("drag 1 1 1 2", 0);
        Assert.Equal("1 / 8", Text("WordsFound"));
    }

    [Fact]
    public void DragReadsEachOfTheEightDirections()
    {
        StartGame();
        foreach (var (down, across) in Directions)
        {
            // WORD is written from the centre cell (6, 6), so in every direction the last letter
            // falls between 3 and 9 and stays on the board.
            for (int i = 0; i < 4; i++)
                GameObject.Find((6 + i * down) + "/" + (6 + i * across) + "/Text").GetComponent<Text>().text = "WORD"[i].ToString();
            Host.Drag(6, 6, 6 + 3 * down, 6 + 3 * across);
            Assert.Equal("WORD", Text("Header"));
            // Releasing button 0 and stepping ends this drag before the next direction starts.
            Input.mouseButtonUp = 0;
            Host.Step("", 0);
        }
    }

    [Fact]
    public void EighthWordShowsTheWinAndKeepsTheBestTime()
    {
        StartGame();
        foreach (string word in ArrangeGrid.PickedWordsList.Take(7))
            Find(word);
        // 125 seconds pass before the eighth word, which gives 3 of 5 yellow stars and stores 125
        // as the best time.
        Host.Step("", 125);
        Assert.False(Shows("WinCanvas"));
        Find(ArrangeGrid.PickedWordsList[7]);
        Assert.Equal(3, Enumerable.Range(1, 5).Count(i => GameObject.Find("Star" + i).GetComponent<Text>().color == Color.yellow));
        Assert.Equal("125", new SqliteManager().getBestTime(PackSelection.puzzlename));

        SceneManager.LoadScene(2);
        MonoBehaviour.RunFrame(0);
        foreach (string word in ArrangeGrid.PickedWordsList.Take(7))
            Find(word);
        // The slower 200-second round still wins, but the stored best time stays at 125.
        Host.Step("", 200);
        Find(ArrangeGrid.PickedWordsList[7]);
        Assert.True(Shows("WinCanvas"));
        Assert.Equal("125", new SqliteManager().getBestTime(PackSelection.puzzlename));
    }

    [Fact]
    public void PauseStopsTimeUntilEscape()
    {
        StartGame();
        Said();
        // Pausing in a step that also passes 10 seconds freezes time, so the timer stays at 0:00.
        Host.Step("PauseGame", 10);
        Assert.True(Shows("PauseMenuCanvas"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ad: video", Said());
        Assert.Equal("0:00", Text("TimerText"));
        Host.Step("escape", 0);
        Assert.False(Shows("PauseMenuCanvas"));
        Host.Step("", 10);
        Assert.Equal("0:10", Text("TimerText"));
        // A second escape pauses again, so the next 10 seconds leave the timer at 0:10.
        Host.Step("escape", 0);
        Assert.True(Shows("PauseMenuCanvas"));
        Host.Step("", 10);
        Assert.Equal("0:10", Text("TimerText"));
    }

    [Fact]
    public void HintAfterTheRewardedAdFindsAWord()
    {
        StartGame();
        Said();
        // The rewarded ad and the found word both happen within this single step.
        Host.Step("ShowHint", 0);
        Assert.Contains("ad: rewardedVideo", Said());
        Assert.Equal("1 / 8", Text("WordsFound"));
    }
}
