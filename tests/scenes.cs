// Tests through the scenes as the player builds them: a stage resets the engine stand-in with a fresh
// PlayerPrefs file, loads a scene, sends terminal keys and runs frames, and reads the texts the player
// would print. The engine is static, so tests run one at a time.
using System;
using System.IO;
using Xunit;
using UnityEngine;
using Stubs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each stage overwrites the shared static engine and controller state, so only one should be live
/// at a time. Dispose only restores the error writer and leaves the engine and the prefs file
/// alone, so a later stage given the same prefs path can read what an earlier one saved.
/// </summary>
public class stage : IDisposable
{
    /// <summary>
    /// The screen collects every printed line. The tests read the current text of a named object
    /// from it, or search its whole line history.
    /// </summary>
    public readonly screen scr = new screen();
    public readonly keys keys;
    public readonly string prefs;
    /// <summary>
    /// Everything written to Console.Error while the stage is live lands here. The tests read it
    /// through err and mostly expect it to be empty.
    /// </summary>
    readonly StringWriter errors = new StringWriter();
    /// <summary>
    /// This is taken when the field initializes, before the constructor swaps the writer, so
    /// Dispose puts back whatever writer was active before this stage.
    /// </summary>
    readonly TextWriter olderr = Console.Error;

    /// <summary>
    /// Only generated temp paths go in this list. It is shared by all stages and emptied at process
    /// exit rather than in Dispose, so a path can be handed to a second stage after the first is
    /// disposed.
    /// </summary>
    static readonly System.Collections.Generic.List<string> made = new System.Collections.Generic.List<string>();
    /// <summary>
    /// A static constructor runs once per process, so the exit handler is attached only once
    /// however many stages are made.
    /// </summary>
    static stage() { AppDomain.CurrentDomain.ProcessExit += (a, b) => { foreach (var f in made) File.Delete(f); }; }

    public stage(string prefsfile = null)
    {
        // A path passed in belongs to an earlier stage that already recorded it, so only a freshly
        // generated path is added here.
        if (prefsfile == null) made.Add(prefsfile = Path.Combine(Path.GetTempPath(), "kbtest-" + Guid.NewGuid().ToString("N") + ".txt"));
        prefs = prefsfile;
        // The engine is reset before any of the settings below are written, so they apply to the
        // fresh state.
        Engine.reset();
        Engine.prefsfile = prefs;
        // A fixed seed makes random draws repeat from run to run, so the asserted names and
        // numbers stay stable.
        UnityEngine.Random.InitState(1);
        // These controller statics outlive a stage, so each is put back here: opening flag on, CPU
        // level 1, and offline, practice and tutorial all off.
        openingcontroller.fromop = true;
        menucontroller.cpulevel = 1;
        menucontroller.offline = menucontroller.practice = menucontroller.tutorial = false;
        scenes.register();
        keys = new keys(scr);
        // The error stream is swapped last, so only output from loading and running scenes is
        // captured.
        Console.SetError(errors);
    }

    /// <summary>
    /// One tick after loading makes the new scene's texts readable before any frame has run.
    /// </summary>
    public stage load(string scene) { Engine.loadscene(scene); scr.tick(); return this; }
    public stage run(float seconds)
    {
        // The frame count is seconds divided by Engine.step, rounded to the nearest whole number.
        // With a step of 0.02, run(0.1f) gives 5 frames, and a duration under half a step gives
        // none. Each frame is followed by a screen tick.
        for (int i = 0; i < (int)Math.Round(seconds / Engine.step); i++) { Engine.runframe(); scr.tick(); }
        return this;
    }
    // each key, then a short pause
    public stage key(params string[] ks) { foreach (var k in ks) { keys.send(k); run(0.1f); } return this; }
    /// <summary>
    /// Each character is sent as its own key name and pays the 0.1 s pause of key, so typing "Taro"
    /// takes four key presses and about 0.4 s.
    /// </summary>
    public stage type(string s) { foreach (char c in s) key(c.ToString()); return this; }
    public string text(string name) => scr.text(name);
    public string err => errors.ToString();
    public void Dispose() { Console.SetError(olderr); }
    // a menu with a saved name, opened on mode m
    public static stage menu(int m, string prefsfile = null)
    {
        // A passed prefs file keeps whatever an earlier stage stored in it, so NAME is only seeded
        // when the file is new.
        var s = new stage(prefsfile);
        if (prefsfile == null) PlayerPrefs.SetString("NAME", "Taro");
        // The 1.2 s run lets the menu finish opening before any cursor keys are sent.
        s.load("menuscene").run(1.2f);
        // Mode m follows the order of the menu titles checked in browse: 0 is LEAGUE MATCH, 2 TEAM
        // BUILD, 5 STATISTICS, 6 OPTION and 7 CREDIT. For example, menu(5) presses Down five
        // times, then Space.
        for (int i = 0; i < m; i++) s.key("Down").run(0.2f);
        return s.key("Space").run(1.2f);
    }
}

public class scenetests
{
    [Fact]
    public void opening()
    {
        string prefs;
        using (var s = new stage())
        {
            // The path is kept so the second stage can reopen the same file, the way a restart
            // would find the saved name.
            prefs = s.prefs;
            // Sixteen seconds lets the opening run long enough for all three title words to be
            // shown before Space is pressed.
            s.load("openingscene").run(16f);
            Assert.Equal("BOOST", s.text("boost"));
            Assert.Equal("MASTERS", s.text("masters"));
            Assert.Equal("ONLINE", s.text("online"));
            s.key("Space").run(0.5f);
            Assert.Contains("NAME", s.text("nameentrylabel"));
            s.type("Taro").key("Enter").run(1.2f);
            Assert.Equal("Taro", PlayerPrefs.GetString("NAME", ""));
            Assert.Equal("menuscene", Engine.scene);
            Assert.True(s.scr.has("== menuscene =="));
        }
        using (var s = new stage(prefs))
        {
            // With NAME already saved, a single Space leads straight to the menu, with no name
            // entry in between.
            s.load("openingscene").run(1f).key("Space").run(1.2f);
            Assert.Equal("menuscene", Engine.scene);
            Assert.Equal("", s.err);
        }
    }

    [Fact]
    public void browse()
    {
        using var s = new stage();
        PlayerPrefs.SetString("NAME", "Taro");
        s.load("menuscene").run(1.2f);
        foreach (var m in new[] { "LEAGUE MATCH", "COMPUTER MATCH", "TEAM BUILD", "PRACTICE", "TUTORIAL", "STATISTICS", "OPTION", "CREDIT" })
            Assert.True(s.scr.has(": " + m), m);
        // A fresh prefs file has no league points, so the text shows a five-digit zero.
        Assert.Equal("LP 00000", s.text("lptext"));
        s.key("Left").run(1.2f).key("Down").run(1.2f);
        Assert.StartsWith("チーム", s.text("contenttexts[2]"));
        s.key("Right").run(0.3f).key("Up").run(1.2f);
        Assert.StartsWith("オンライン", s.text("contenttexts[0]"));
        s.key("Down").run(0.3f).key("Down").run(0.3f).key("Space").run(1.5f);
        Assert.Equal("編集するチームを選択してください", s.text("buildinfotext"));
        // Only lines printed after this count are searched, so the title found must come from the
        // Down press and not from the earlier browsing.
        int n = s.scr.lines.Count;
        s.key("Down").run(1.2f);
        Assert.Contains("maintitletexts[0]: LEAGUE MATCH", s.scr.lines.GetRange(n, s.scr.lines.Count - n));
        Assert.Equal("", s.err);
    }

    [Fact]
    public void teambuild()
    {
        // Mode 2 opens TEAM BUILD, where slot 0 starts with the default team's first member.
        using var s = stage.menu(2);
        Assert.Equal("FLASH-THE-BULLET", s.text("nametexts[0]"));
        s.key("Space").run(0.5f).type("Blue").key("Enter").run(1f);                  // rename
        Assert.Equal("Blue", PlayerPrefs.GetString("T0TEAMNAME", ""));
        Assert.Equal("Blue", s.text("teamtext"));
        // All four keys go in one call, each followed by 0.1 s, then 2.2 s for the swap to finish
        // and be saved.
        s.key("Up", "Right", "Space", "Space").run(2.2f);                           // swap slots 0 and 1
        Assert.Equal(1, PlayerPrefs.GetInt("T0NUMBER0", 0));
        Assert.Equal("CASTLE-SHIELDER", s.text("nametexts[0]"));
        s.key("Up", "Left", "Space").run(0.6f);                                     // slot 0: carousel
        for (int i = 0; i < 3; i++) s.key("Right").run(0.6f);
        s.run(0.5f);
        Assert.Equal("MACH-THUNDERVOLT", s.text("changenametext"));
        Assert.Equal("MP 180", s.text("changemptext"));
        s.key("Space").run(2f);
        Assert.Equal(3, PlayerPrefs.GetInt("T0NUMBER0", 0));
        Assert.Equal("MACH-THUNDERVOLT", s.text("nametexts[0]"));
        s.key("V").run(0.6f);                                                       // status pages
        Assert.Equal("MP 180", s.text("statusdetailtexts[0]"));
        s.key("V", "V").run(0.6f);
        Assert.Equal("M・Bチャージ", s.text("statusdetailtexts[0]"));
        s.key("C", "C", "C").run(0.6f);
        Assert.Equal("ATK 60", s.text("statusdetailtexts[0]"));
        Assert.Equal("", s.err);
    }

    [Fact]
    public void statistics()
    {
        // Statistics are seeded through a first stage that is disposed at once. The menu then
        // reopens the same file, so the values are read from storage. League: 1 win of 2 gives
        // 50.0%. CPU level 2: 3 of 4 gives 75.0%.
        var s = new stage();
        PlayerPrefs.SetString("NAME", "Taro");
        PlayerPrefs.SetInt("PLAYEDCOMPUTERMATCH2", 4);
        PlayerPrefs.SetInt("COMPUTERWIN2", 3);
        PlayerPrefs.SetInt("PLAYEDLEAGUEMATCH", 2);
        PlayerPrefs.SetInt("LEAGUEWIN", 1);
        // s is disposed by hand before being reassigned, and the using disposes only the new
        // stage.
        s.Dispose();
        using (s = stage.menu(5, s.prefs))
        {
            Assert.Equal("Played Matches:2", s.text("playedleaguematchtext"));
            Assert.Equal("50.0%", s.text("leaguewinratetext"));
            Assert.Equal("CPU LV:1", s.text("cpulvtext"));
            s.key("Right").run(0.5f);
            Assert.Equal("CPU LV:2", s.text("cpulvtext"));
            Assert.Equal("Wins:3", s.text("computerwinstext"));
            Assert.Equal("75.0%", s.text("computerwinratetext"));
            s.key("Left").run(0.5f);
            Assert.Equal("CPU LV:1", s.text("cpulvtext"));
            // Paging the CPU level on this screen also changes the static level, and going back
            // Left returns it to 1.
            Assert.Equal(1, menucontroller.cpulevel);
            Assert.Equal("", s.err);
        }
    }

    [Fact]
    public void option()
    {
        string prefs;
        using (var s = stage.menu(6))
        {
            prefs = s.prefs;
            Assert.Equal("0.5", s.text("setext"));
            Assert.Equal("ON", s.text("subwindowtext"));
            Assert.Equal("Taro", s.text("nameinputfield"));
            // Tab moves focus to the name field, and four Backspaces clear the four letters of
            // "Taro" before the new name is typed.
            s.key("Tab", "Backspace", "Backspace", "Backspace", "Backspace").type("Jiro").key("Enter");
            // The focus and press sequence is checked only by its outcome: SE moves from 0.5 to
            // 0.6, BGM reads 0.7, and the sub window turns OFF, both on screen and through
            // getsubwindow.
            s.key("Tab", "Enter", "Tab", "Tab", "Enter", "Enter", "Tab", "Tab", "Enter").run(0.5f);
            Assert.True(s.scr.has("> se+"));
            Assert.Equal("Jiro", PlayerPrefs.GetString("NAME", ""));
            Assert.Equal("0.6", s.text("setext"));
            Assert.Equal("0.7", s.text("bgmtext"));
            Assert.Equal("OFF", s.text("subwindowtext"));
            Assert.False(menucontroller.getsubwindow());
        }
        // A new stage on the same file shows that every changed option and the new name were
        // saved.
        using (var s = stage.menu(6, prefs))                                         // kept
        {
            Assert.Equal("0.6", s.text("setext"));
            Assert.Equal("0.7", s.text("bgmtext"));
            Assert.Equal("OFF", s.text("subwindowtext"));
            Assert.Equal("Jiro", s.text("nameinputfield"));
            Assert.Equal("", s.err);
        }
    }

    [Fact]
    public void credit()
    {
        using var s = stage.menu(7);
        Assert.StartsWith("CREDIT / Unity", s.text("credit"));
        int n = s.scr.lines.Count;
        s.key("Down").run(1.2f);
        Assert.Contains("maintitletexts[7]: CREDIT", s.scr.lines.GetRange(n, s.scr.lines.Count - n));
        // After leaving the credit page its object is gone from the scene, not just hidden.
        Assert.Null(GameObject.Find("credit"));
        Assert.Equal("", s.err);
    }

    [Fact]
    public void samplescene()
    {
        using var s = new stage();
        s.load("samplescene").run(1f);
        Assert.Equal("Player(1)", s.text("testball(Clone)"));
        Assert.Equal("Player(1) - 0", s.text("leaderboard"));
        var ball = GameObject.Find("testball(Clone)");
        var x = ball.transform.position.x;
        s.key("Right", "Right", "Right").run(0.5f);
        // Three Right presses must move the ball more than one unit along x from where it was
        // after the first second.
        Assert.True(ball.transform.position.x > x + 1f);
        s.key("F", "F").run(0.5f);
        Assert.EndsWith("shots fired: 2", s.text("avatar"));
        Assert.Equal("", s.err);
    }

    [Fact]
    public void chatdemo()
    {
        // The settings file sits next to the test binaries. Its old content is saved and written
        // back in finally, or the file is deleted if there was none.
        var file = Path.Combine(AppContext.BaseDirectory, "PhotonServerSettings.txt");
        var old = File.Exists(file) ? File.ReadAllText(file) : null;
        try
        {
            // An empty AppIdChat makes the demo show a WARNING description, and the region and
            // server fall back to the bracketed defaults.
            File.WriteAllText(file, "AppIdChat=\nAppVersion=1.0\nPort=5058\n");
            using (var s = new stage())
            {
                s.load("chatdemo").run(0.5f);
                Assert.StartsWith("WARNING:", s.text("Description"));
                Assert.Contains("AppVersion=1.0 FixedRegion=(best region) Server=(default name server) Port=5058", s.text("ChatSettings"));
                Assert.Equal("general", s.text("ChannelSelector 1"));
                s.key("Tab", "Enter").run(0.5f);
                Assert.Equal("general", s.text("CurrentChannel"));
            }
            // This file sets no AppVersion or Port, so AppVersion is listed empty and no warning
            // appears.
            File.WriteAllText(file, "AppIdChat=abc\nFixedRegion=eu\n");
            using (var s = new stage())
            {
                s.load("chatdemo").run(0.5f);
                Assert.False(s.scr.has("WARNING"));
                Assert.Contains("AppIdChat=abc AppVersion= FixedRegion=eu", s.text("ChatSettings"));
                Assert.Equal("", s.err);
            }
        }
        finally { if (old != null) File.WriteAllText(file, old); else File.Delete(file); }
    }
}
