/*
 * Drives the example's PlayScene through the Host and Play helpers: it clicks buttons, taps cells
 * and frames the game, then checks the board text, the PlayerPrefs tool counts, button states and
 * the "playing:" line of Host.Show(). The later tests build a DiamondCore directly with a fixed
 * Random seed, call its tool methods and check the long[,] board it returns through the
 * DiamondCore bit masks. The tests rely on shared state: PlayerPrefs, UnityEngine.Random.seed and
 * whichever scene was started last.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// tools, pause, and music and sound through the example's PlayScene; then the tools' rules
// through DiamondCore, called as ButtonCtrl and Bejeweled call it
public class ToolPauseSoundTests
{
    /// <summary>
    /// Splits Host.Show() into lines and returns the first one that starts with the prefix,
    /// trimmed; First throws when no line matches, which fails the test.
    /// </summary>
    static string Line(string start) { return Host.Show().Split('\n').First(l => l.StartsWith(start)).Trim(); }

    /// <summary>
    /// Reads controlIsEnabled from the UIButton on the named object, so the object must exist in
    /// the scene.
    /// </summary>
    static bool On(string button) { return GameObject.Find(button).GetComponent<UIButton>().controlIsEnabled; }

    [Fact]
    public void EachToolChangesTheBoardAndItsUsesRunOut()
    {
        // Each stored tool starts with one use; Shuffle and CleanGem get no pref here, yet they
        // are used once below and must end up disabled.
        Play.Start("PlayScene", ("Level", 1), ("chip", 2), ("MagicalJewel", 1), ("JumpExchange", 1), ("Detonator", 1));
        // Magical, Detonator and Shuffle act at once; JumpExchange and CleanGem (Bomber) then ask for cells
        foreach (var (button, cells) in new[] { ("MagicalJewel", new int[0]), ("Detonator", new int[0]),
            ("JumpExchange", new[] { 0, 0, 3, 7 }), ("CleanGem", new[] { 1, 1 }), ("Shuffle", new int[0]) })
        {
            Host.WaitIdle();
            string before = Host.Board();
            Assert.True(Host.Click(button));
            // cells holds row and column pairs, so k steps by two: JumpExchange taps (0,0) and
            // then (3,7), and CleanGem taps (1,1).
            for (int k = 0; k < cells.Length; k += 2) Host.Tap(cells[k], cells[k + 1]);
            Host.WaitIdle();
            // Every tool must change the board text, so a tool that silently does nothing fails
            // here.
            Assert.NotEqual(before, Host.Board());
        }
        Assert.Equal(new[] { 1, 1, 1 }, Bejeweled.Diamond_core.useToolNumArray.Take(3));
        foreach (string item in new[] { "MagicalJewel", "JumpExchange", "Detonator" })
        {
            Assert.Equal(0, PlayerPrefs.GetInt(item));
            // A spent tool hides both its own renderer and the Btn_bg sibling under the same
            // parent.
            Assert.False(GameObject.Find(item).renderer.enabled || GameObject.Find(item).transform.parent.Find("Btn_bg").renderer.enabled);
        }
        Assert.False(On("Shuffle") || On("CleanGem"));

        // with none left, a click does nothing
        int[,] shapes = Play.Shapes();
        // The tap on (2,2) would act as a cell choice if JumpExchange or CleanGem were still
        // armed; the unchanged shapes show that none of the clicks took effect.
        foreach (string button in new[] { "MagicalJewel", "Detonator", "JumpExchange", "CleanGem", "Shuffle" }) Host.Click(button);
        Host.Tap(2, 2);
        Host.WaitIdle();
        Assert.Equal(shapes, Play.Shapes());
        Assert.Equal(0, PlayerPrefs.GetInt("MagicalJewel") + PlayerPrefs.GetInt("JumpExchange") + PlayerPrefs.GetInt("Detonator"));

        // In the board text, "~" marks a hinted cell; Hint is not counted and still works after
        // the tools run out.
        Assert.DoesNotContain("~", Host.Board());
        Host.Click("Hint");
        Assert.Contains("~", Host.Board());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AGapPausesTheRoundNoResumesItAndYesQuitsToLevelSelect()
    {
        Play.Start("PlayScene", ("Level", 1), ("chip", 2));
        Host.WaitIdle();
        // The time line is recorded so the test can tell whether the clock moved.
        string time = Line("time:");
        Thread.Sleep(5100); // no frames for over 5 s, as when the phone sleeps
        // After the gap, the frames let the pause dialog move to y -9 and the light dim to 0.2,
        // with every button in AllButton disabled.
        Host.Frames(40);
        Assert.True(Bejeweled.pausegame);
        Assert.Equal(-9, GameObject.Find("PauseDialog").transform.position.y);
        Assert.Equal("light: 0.2", Line("light:"));
        Assert.All(GameObject.Find("BlackGroud").GetComponent<ButtonCtrl>().AllButton, b => Assert.False(b.GetComponent<UIButton>().controlIsEnabled));
        // While paused, the clock stays frozen across 1.1 s and a frame.
        Thread.Sleep(1100);
        Host.Frame();
        Assert.Equal(time, Line("time:"));

        // No resumes the round: the clock moves again, the dialog is destroyed, the light returns
        // to 1.0, and Pause and Hint are enabled again.
        Host.Click("No");
        Thread.Sleep(1100);
        Host.Frames(40);
        Assert.NotEqual(time, Line("time:"));
        Assert.Null(GameObject.Find("PauseDialog"));
        Assert.Equal("light: 1.0", Line("light:"));
        Assert.True(On("Pause") && On("Hint"));

        // The Pause button opens the same dialog; Yes spawns the loading object, and a second
        // later levelSelect is loaded.
        Host.Click("Pause");
        Host.Frames(40);
        Host.Click("Yes");
        Assert.NotNull(GameObject.Find("Loading0(Clone)"));
        Assert.Empty(Engine.Errors);
        Host.Wait(1);
        Assert.Equal("levelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void MusicAndSoundsPlayAsTheSettingsSay()
    {
        Play.Start("PlayScene", ("Level", 1), ("chip", 2), ("GameMusic", 1), ("GameSound", 1));
        Host.WaitIdle();
        Host.Click("Hint");
        Host.Frame();
        Assert.Contains("~", Host.Board());
        // With GameMusic and GameSound set to 1, nothing plays, so 1 means off; after both are set
        // to 0, the background music and the Hint sound play.
        Assert.Equal("playing:", Line("playing:"));

        Host.Execute("set GameMusic 0", TextWriter.Null);
        Host.Execute("set GameSound 0", TextWriter.Null);
        Host.Wait(1.5f);
        Host.Click("Hint");
        Host.Frame();
        Assert.Equal("playing: NormalBackground(Clone), Hint(Clone)", Line("playing:"));

        Host.Execute("set GameMusic 1", TextWriter.Null);
        Host.Frame();
        Assert.DoesNotContain("NormalBackground", Line("playing:"));

        // With chip 8, BossBackground plays instead of NormalBackground.
        Play.Start("PlayScene", ("Level", 1), ("chip", 8));
        Assert.Equal("playing: BossBackground(Clone)", Line("playing:"));

        // The GUI_1 menu music follows the same GameMusic setting.
        Play.Start("GUI_1");
        Assert.Contains("MenuMusic", Line("playing:"));
        Host.Execute("set GameMusic 1", TextWriter.Null);
        Host.Frame();
        Assert.DoesNotContain("MenuMusic", Line("playing:"));
        Host.Execute("set GameMusic 0", TextWriter.Null);
        Host.Frame();
        Assert.Contains("MenuMusic", Line("playing:"));
    }

    // ---- the tools' rules, through DiamondCore ----

    const long Special = DiamondCore.WITHFIRE | DiamondCore.WITHTHUNDER | DiamondCore.WITHSUPERENERGY;

    /// <summary>
    /// Reopens PlayerPrefs and fixes the Random seed so each seed gives the same board;
    /// SetGameBegin runs before any tool call.
    /// </summary>
    static DiamondCore NewCore(int seed = 3)
    {
        PlayerPrefs.Open(null);
        UnityEngine.Random.seed = seed;
        var core = new DiamondCore(false, false, new int[7], 1, 1, 0, 1, 2);
        core.SetGameBegin();
        return core;
    }

    static (int, int)[] Cells(long[,] m, Func<long, bool> test)
    {
        // Walks all 64 cells in row order, for example k = 10 gives (1, 2), and returns those
        // whose value passes the test.
        return Enumerable.Range(0, 64).Select(k => (k / 8, k % 8)).Where(p => test(m[p.Item1, p.Item2])).ToArray();
    }

    [Fact]
    public void MagicalTurnsGemsIntoSpecialGems()
    {
        DiamondCore core = NewCore();
        int before = Cells(core.GetArray(), v => (v & Special) != 0).Length;
        core.MagicalTool();
        long[,] m = core.GetArray();
        // Magical must mark one or two gems with both a special bit and WITHMAGICALDIAMOND, and it
        // must raise the total count of special gems.
        Assert.InRange(Cells(m, v => (v & Special) != 0 && (v & DiamondCore.WITHMAGICALDIAMOND) != 0).Length, 1, 2);
        Assert.True(Cells(m, v => (v & Special) != 0).Length > before);
    }

    [Fact]
    public void DetonatorSetsOffTheSpecialGems()
    {
        // a board on which Magical's special gems are left standing
        DiamondCore core = null;
        (int, int)[] specials = { };
        // Tries seeds 1 to 49 until a board keeps special gems whose shape is below SOIL1DIAMOND
        // after 100 further GetArray calls.
        for (int seed = 1; specials.Length == 0 && seed < 50; seed++)
        {
            core = NewCore(seed);
            core.MagicalTool();
            for (int f = 0; f < 100; f++) core.GetArray();
            specials = Cells(core.GetArray(), v => (v & Special) != 0 && (v & DiamondCore.GETSHAPE) < DiamondCore.SOIL1DIAMOND);
        }
        Assert.NotEmpty(specials);
        core.DetonatorTool();
        core.GetArray();
        long[,] m = core.GetArray();
        // Every recorded special loses its special bits, and at least one cell is left
        // EMPTYDIAMOND.
        Assert.All(specials, p => Assert.Equal(0, m[p.Item1, p.Item2] & Special));
        Assert.NotEmpty(Cells(m, v => (v & DiamondCore.GETSHAPE) == DiamondCore.EMPTYDIAMOND));
    }

    [Fact]
    public void JumpExchangeSwapsTwoFarCells()
    {
        DiamondCore core = NewCore();
        long[,] m = core.GetArray();
        long a = m[0, 0] & DiamondCore.GETSHAPE;
        // Picks a column in row 3 whose shape differs from (0,0), so the swap can be seen; First
        // throws if the whole row matches.
        int c = Enumerable.Range(0, 8).First(j => (m[3, j] & DiamondCore.GETSHAPE) != a);
        long b = m[3, c] & DiamondCore.GETSHAPE;
        core.SetJumpChangeSingleMove();
        core.AcceptPosition(0, 0);
        core.AcceptPosition(3, c);
        bool swapped = false;
        // The swap may take several GetArray calls to appear, so up to ten calls are checked.
        for (int f = 0; f < 10 && !swapped; f++)
        {
            m = core.GetArray();
            swapped = (m[0, 0] & DiamondCore.GETSHAPE) == b && (m[3, c] & DiamondCore.GETSHAPE) == a;
        }
        Assert.True(swapped);
    }
}
