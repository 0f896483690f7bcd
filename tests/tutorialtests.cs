// The tutorial from the menu: page 1's info views and page 2's tips, then page 0's battle
// against the scarecrow, driven line by line with S and trying each command the lines ask for.
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using Stubs;

public class tutorialtests
{
    [Fact]
    public void tutorial()
    {
        // The prefs are seeded through a stage that is disposed before the menu reopens the same
        // file.
        var p = new stage();
        PlayerPrefs.SetString("NAME", "Taro");
        // In teambuild, number 3 in slot 0 showed MACH-THUNDERVOLT. The asserts below expect the
        // tutorial's fixed lineup in its place.
        PlayerPrefs.SetInt("T0NUMBER0", 3);                                         // a saved team the tutorial replaces
        p.Dispose();
        // Mode 4 opens TUTORIAL, with page 0 selected.
        using var s = stage.menu(4, p.prefs);
        // An object counts as shown only while GameObject.Find can still locate it by name.
        bool on(string name) => GameObject.Find(name) != null;
        Assert.Equal("BATTLE TUTORIAL (初級編)", s.text("tutorials[0]"));

        s.key("Right", "Space").run(0.5f);                                          // page 1: info views
        Assert.StartsWith("HP:体力", s.text("statusinfo"));
        // Up steps through the info views from status to buff to job to mode. Down walks back, and
        // a Down past status closes the page and returns to the tutorial list.
        s.key("Up").run(0.5f);
        Assert.StartsWith("バフ・デバフ", s.text("buffinfo"));
        s.key("Up").run(0.5f);
        Assert.StartsWith("ATTACKER", s.text("jobinfo"));
        s.key("Up").run(0.5f);
        Assert.True(on("modeinfo"));
        s.key("Down").run(0.5f);
        Assert.True(on("jobinfo") && !on("modeinfo"));
        s.key("Down", "Down", "Down").run(0.5f);
        Assert.True(on("tutorials[1]") && !on("statusinfo"));
        s.key("Right", "Space").run(0.5f);                                          // page 2: battle tips
        Assert.StartsWith("上:ATTACK", s.text("battletips"));
        s.key("Down").run(0.5f);
        Assert.False(on("battletips"));

        // Two Lefts return from page 2 to page 0, and Space starts the battle scene.
        s.key("Left", "Left", "Space").run(2f);                                     // page 0: the battle
        Assert.Equal("gamescene", Engine.scene);
        // The loop polls every half second for at most 30 s until the first line appears, since
        // pressing S earlier would not be tested against a known line.
        for (int i = 0; i < 60 && s.text("tutorialtext") == ""; i++) s.run(0.5f);  // S only once the first line is up
        Assert.Equal("FLASH-THE-BULLET", s.text("firstcharatext[0]"));
        Assert.Equal("CASTLE-SHIELDER", s.text("firstcharatext[1]"));
        Assert.Equal("MAGICA-LA-MINIMALISM", s.text("firstcharatext[2]"));
        Assert.Equal("ロボかかし", s.text("secondcharatext[0]"));
        Assert.Equal("9999", s.text("secondhptext[0]"));

        // Each distinct line is recorded in the order shown, starting with the first.
        var said = new List<string> { s.text("tutorialtext") };
        int mark = 0;
        // This returns the lines printed since the previous call and moves the mark. A bare
        // since() before a key throws away older output, so the assert sees only what that key
        // caused.
        List<string> since() { var r = s.scr.lines.GetRange(mark, s.scr.lines.Count - mark); mark = s.scr.lines.Count; return r; }
        // S skips ahead to the next line, a second S finishes it typing (it then stays up and prints)
        void next()
        {
            // A new text after either of two S presses counts as the next line. If neither press
            // changes it, one more second is run. A scene change then means the last line sent the
            // game back to the menu, and anything else fails the test.
            for (int i = 0; i < 2; i++)
            {
                s.key("S").run(0.3f);
                var t = s.text("tutorialtext");
                if (t != said[said.Count - 1]) { said.Add(t); return; }
            }
            s.run(1f);
            if (Engine.scene != "gamescene") return;                                // the last skip left for the menu
            Assert.Fail("no line after: " + said[said.Count - 1]);
        }
        // The cap of 50 stops a tutorial that never ends, and 46 lines are expected.
        while (said.Count < 50)
        {
            next();
            if (Engine.scene != "gamescene") break;
            string t = said[said.Count - 1];
            // Each branch matches a line that asks for a command, presses the keys it names, and
            // checks the printed result.
            if (t.EndsWith("上キーを押してみてください。"))                             // ATTACK
            {
                since(); s.key("Up").run(0.5f);
                Assert.Contains("skillcommandtexts[0]: 単射", since());
            }
            else if (t.Contains("「単射」を上キーで選択してスペースで発動"))
            {
                s.key("Up", "Space").run(2.5f);
                Assert.Contains("skilltriggertexts[0]: 単射", since());
                Assert.True(int.Parse(s.text("secondhptext[0]")) < 9999);
            }
            else if (t.StartsWith("はい次。MAGICです。"))
            {
                s.key("Right").run(0.5f);
                Assert.Contains("skillcommandtexts[2]: 炎弾", since());
            }
            else if (t.Contains("「炎弾」を発動"))
            {
                s.key("Down", "Space").run(3.5f);
                Assert.Equal("90", s.text("firstmptext[0]"));                          // MP 150 - 60
                Assert.Contains("damagetext(Clone): 火傷", since());
            }
            else if (t.StartsWith("ATTACKを選択して"))                                  // BOOST
                s.key("Up", "Up").run(0.5f);
            else if (t.StartsWith("そこで右キーを押して"))
            {
                since(); s.key("Right").run(0.5f);
                Assert.Contains("boosttexts[0]: BOOST×1", since());
            }
            else if (t.StartsWith("そこから追加で右キー"))
            {
                s.key("Right").run(0.5f);
                Assert.Contains("boosttexts[0]: BOOST×2", since());
            }
            else if (t.StartsWith("今の状態は予約状態"))
            {
                s.key("Space").run(2.5f);
                Assert.Contains("boosttriggertexts[0]: 2", since());
                Assert.Contains("damagetext(Clone): 98", s.scr.lines);                 // 単射 49 without BOOST
            }
            else if (t.Contains("CHANGEへ移ります"))
            {
                s.key("Down").run(0.5f);
                Assert.Contains("changetext[1]: MAGICA-LA-MINIMALISM", since());
            }
            else if (t.StartsWith("ここでは味方の別キャラと交代"))
            {
                s.key("Right").run(3.5f);
                Assert.Equal("MAGICA-LA-MINIMALISM", s.text("firstcharatext[0]"));
            }
            else if (t.Contains("「GUARD」。左キー"))
                s.key("Left").run(0.5f);
            else if (t.StartsWith("キャラが防御の構え"))
            {
                since(); s.key("Up").run(0.5f);                                          // B-GUARD, 3 s
                Assert.Contains("boostguardtimetext: 3", since());
            }
            else if (t.StartsWith("下キーを押すとガードを解き"))
            {
                s.key("Down", "Up").run(0.5f);                                          // back on the main board
                Assert.Contains("skillcommandtexts[0]: スティックショット", since());
                // No run follows this Left, so its frames pass during the S press of the next
                // line.
                s.key("Left");
            }
        }
        Assert.Equal("menuscene", Engine.scene);
        Assert.Equal(46, said.Count);                                               // steps 0-44, step 36 twice
        Assert.StartsWith("、、、んぅ", said[0]);
        Assert.StartsWith("基本操作に慣れたら", said[45]);
        // Every recorded line must also appear in the printed history, with the name prefix the
        // screen adds.
        for (int i = 0; i < said.Count; i++) Assert.Contains("tutorialtext: " + said[i], s.scr.lines);
        foreach (var l in s.scr.lines)                                              // the scarecrow never hit back
            if (l.StartsWith("firsthptext[")) Assert.Contains(l.Substring(l.IndexOf(": ") + 2), new[] { "520", "720", "460" });
        s.run(1f);
        // One more second after the return to the menu lets the banner be printed.
        Assert.Equal("BE READY FOR THE NEXT", s.text("bereadyforthenext"));
        // This test accepts other error output and only rejects exceptions.
        Assert.DoesNotContain("Exception", s.err);
    }
}
