// The battle through the player's scenes: the computer match from the menu to the result and back, the
// rules the battle loop (gamemanager Update, commandinput, knockout, gamefinish, boostcharge) keeps, the
// league match's wait, and the stand-ins at work under the game's own scripts.
using System;
using System.Linq;
using System.Reflection;
using Xunit;
using UnityEngine;
using Photon.Pun;
using Stubs;

public class battletests
{
    /// <summary>
    /// Found afresh on each read, so it follows the scene now loaded rather than a cached one.
    /// </summary>
    internal static gamemanager gm => GameObject.Find("Main Camera").GetComponent<gamemanager>();
    /// <summary>
    /// A renamed field makes GetField return null, and the read throws, and a changed field type
    /// fails the cast.
    /// </summary>
    internal static T get<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    internal static void clean(stage s)
    {
        // Any logged exception or error fails the test, even when every assertion before it
        // passed.
        Assert.DoesNotContain("Exception", s.err);
        Assert.DoesNotContain("Error:", s.err);
    }
    // runs frames until cond holds (at most max seconds of game time)
    internal static stage till(stage s, Func<bool> cond, float max = 30f)
    {
        for (float t = 0; t < max && !cond(); t += Engine.step) s.run(Engine.step);
        // Checked once more after the loop, so running out of time fails with the limit in the
        // message.
        Assert.True(cond(), "not reached in " + max + " s");
        return s;
    }
    // from the menu's mode m (1 computer match, 3 practice) Play, then through the intro to GAMESTART
    internal static stage battle(int m)
    {
        var s = stage.menu(m).key("Space");
        till(s, () => Engine.scene == "gamescene", 3f);
        return till(s, () => gm.gamestarttime >= 0, 9f);
    }
    static int page(gamemanager g) => get<int>(g, "commandpage");

    [Fact]
    public void computermatch()
    {
        using var s = stage.menu(1);
        Assert.Equal("CPU LV1", s.text("lptext2"));
        s.key("V", "V", "C").run(0.3f);
        Assert.Equal("CPU LV2", s.text("lptext2"));
        s.key("D").run(1.2f);
        Assert.Equal("チーム2", s.text("teamtext2"));
        s.key("A").run(1.2f);
        Assert.Equal("チーム1", s.text("teamtext2"));
        s.key("Space");
        till(s, () => Engine.scene == "gamescene", 3f);
        s.run(8f);
        Assert.Equal("CPU", s.text("secondnametext"));
        Assert.Equal("GAMESTART", string.Concat(Enumerable.Range(0, 9).Select(i => s.text("gamestarttexts[" + i + "]"))));
        var g = gm;
        // At most 300 × 0.3 s = 90 s of game time, and input goes in only while gamefinishtime is
        // negative, before the finish begins.
        for (int i = 0; i < 300 && Engine.scene == "gamescene"; i++)
        {
            if (g != null && g.gamefinishtime < 0) s.key("Up", "Space");
            s.run(0.3f);
        }
        Assert.Equal("resultscene", Engine.scene);
        Assert.True(s.scr.has("skilltriggertexts[1]: "));                       // the CPU fought back
        Assert.True(s.scr.has("youwintext: YOU WIN"));
        // The suffix 2 follows the CPU LV2 chosen above, and lose, left at LV1, checks the keys
        // ending in 1.
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH2", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("COMPUTERWIN2", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("COMPUTERLOSE2", 0));
        s.run(12f).key("Space").run(1.5f);
        Assert.Equal("menuscene", Engine.scene);
        clean(s);
    }

    [Fact]
    public void practice()
    {
        using var s = battle(3);
        Assert.Equal("ロボかかし", s.text("secondcharatext[0]"));
        s.key("Up", "Space");                                                    // 三連射
        till(s, () => s.text("combotext") == "3", 5f).run(0.5f);
        Assert.True(int.Parse(s.text("combodamagetext")) > 0);
        // Only one combo has dealt damage, so the combo and the total must agree.
        Assert.Equal(s.text("combodamagetext"), s.text("totaldamagetext"));
        Assert.True(int.Parse(s.text("dpstext")) > 0);
        Assert.True(int.Parse(s.text("bestdpstext")) >= int.Parse(s.text("dpstext")));
        // R clears all five counters at once, bestdps included.
        s.key("R").run(0.5f);
        foreach (var t in new[] { "totaldamagetext", "combotext", "combodamagetext", "dpstext", "bestdpstext" })
            Assert.Equal("0", s.text(t));
        s.key("Q").run(2f);
        Assert.Equal("menuscene", Engine.scene);
        clean(s);
    }

    // ---- the rules (practice: the scarecrow never acts)

    [Fact]
    public void commandgates()
    {
        using var s = battle(3);
        var g = gm;
        s.key("Up", "Up", "Space").run(0.1f);                                    // 単射
        // Right after the shot the cooldown is still above 1000 ms.
        Assert.True(g.cooltime[0] > 1000);
        Assert.Equal(1, page(g));
        s.key("Up").run(0.2f);                                                   // COOLTIME: no list
        Assert.Equal(1, page(g));
        s.key("Right", "Space");
        Assert.Equal(1, page(g));
        till(s, () => g.cooltime[0] <= 0, 3f);
        // 40 MP is below バレットレイン's 50, so page 3 opens but nothing fires: no cooldown and the MP
        // unchanged.
        g.firstmp[0] = 40;
        s.key("Right", "Space").run(0.1f);                                       // バレットレイン needs 50
        Assert.Equal(3, page(g));
        Assert.True(g.cooltime[0] <= 0);
        Assert.Equal(40, g.firstmp[0]);
        s.key("Up", "Space").run(0.2f);                                          // 超速弾 needs 30
        Assert.True(g.cooltime[0] > 0);
        // 40 − 30 = 10.
        Assert.Equal(10, g.firstmp[0]);
        Assert.Equal(1, page(g));
        clean(s);
    }

    [Fact]
    public void boostcharge()
    {
        using var s = battle(3);
        var g = gm;
        s.key("Up", "Space").run(0.1f);                                          // 三連射: 5166 ms
        // Read after the skill started, so it is the value the cooldown must leave untouched.
        int count = get<int>(g, "firstboostcount");
        s.run(4.5f);
        Assert.True(g.cooltime[0] > 0);
        Assert.Equal(count, get<int>(g, "firstboostcount"));                     // none while cooling down
        till(s, () => g.cooltime[0] <= 0, 2f);
        float t = Engine.time;
        till(s, () => g.firstboost == 1, 5f);                                    // BSP 45: 160000/45 ms a BOOST
        // With count 0, 160000 / 45 = 3555 ms by integer division, then 3.555 s, checked to ±0.05
        // s.
        Assert.InRange(Engine.time - t, (160000 - count) / 45 / 1000f - 0.05f, (160000 - count) / 45 / 1000f + 0.05f);
        s.run(15f);
        // BOOST stops at 5, and at the cap the counter stays at 0 instead of running on.
        Assert.Equal(5, g.firstboost);
        s.run(4f);
        Assert.Equal(5, g.firstboost);
        Assert.Equal(0, get<int>(g, "firstboostcount"));
        Assert.Equal("5", s.text("firstboosttext"));
        clean(s);
    }

    [Fact]
    public void boostreserve()
    {
        using var s = battle(3);
        var g = gm;
        int hp = g.secondhp[0];
        s.key("Up", "Up", "Space").run(1.5f);                                    // 単射 without BOOST
        int plain = hp - g.secondhp[0];
        Assert.True(plain > 0);
        till(s, () => g.firstboost == 2, 12f);
        // The third Right cannot reserve beyond the 2 held.
        s.key("Up", "Up", "Right", "Right", "Right").run(0.3f);                  // only 2 held
        Assert.Equal(2, get<int>(g, "boostreserve"));
        Assert.Equal("BOOST×2", s.text("boosttexts[0]"));
        s.key("Left", "Up", "Up", "Space").run(0.1f);                                  // back drops the reservation
        // The shot after backing out spends no BOOST.
        Assert.Equal(2, g.firstboost);
        Assert.Equal(0, g.boostget(1));
        till(s, () => g.cooltime[0] <= 0, 3f);
        hp = g.secondhp[0];
        s.key("Up", "Up", "Right", "Right", "Space").run(0.1f);
        Assert.Equal(0, g.firstboost);
        Assert.Equal(2, g.boostget(1));
        s.run(1.5f);
        Assert.InRange(hp - g.secondhp[0], plain * 2 - 1, plain * 2 + 1);        // rate × (2+2)/2
        s.run(0.5f);
        Assert.Equal(0, g.boostget(1));                                          // spent at the skill's end
        clean(s);
    }

    [Fact]
    public void change()
    {
        using var s = battle(3);
        var g = gm;
        var flash = g.firstcharacter;
        // Slot 2 knocked down so the change to it is refused.
        g.firsthp[2] = 0;
        s.key("Down").run(0.3f);
        Assert.Equal("CASTLE-SHIELDER", s.text("changetext[0]"));
        s.key("Right").run(0.2f);                                                // slot 2 is down: refused
        Assert.Equal(4, page(g));
        Assert.True(g.cooltime[0] <= 0);
        s.key("Left");
        Assert.InRange(g.cooltime[0], 1800, 2000);
        // The swap lands between 0.8 s and 1.0 s after Left.
        s.run(0.8f);
        Assert.Equal(0, g.firstcharanumber[0]);
        s.run(0.2f);
        Assert.Equal(1, g.firstcharanumber[0]);
        // The previous front fighter moves to slot 1.
        Assert.Equal(0, g.firstcharanumber[1]);
        // Unity's == treats a destroyed object as null, which Assert.Null would not.
        Assert.True(flash == null);
        Assert.NotNull(g.firstcharacter.GetComponent<castleshieldercontroller>());
        s.key("Up").run(0.1f);                                                   // still cooling down
        Assert.Equal(1, page(g));
        till(s, () => g.cooltime[0] <= 0, 1.2f).key("Up").run(0.3f);
        Assert.Equal(2, page(g));
        Assert.Equal("盾撃", s.text("skillcommandtexts[0]"));
        clean(s);
    }

    [Fact]
    public void bguard()
    {
        using var s = battle(3);
        var g = gm;
        s.key("Left").run(0.1f);
        Assert.Equal(6, g.getguard(1));
        s.key("Up").run(0.1f);                                                   // no BOOST: stays 6
        Assert.Equal(6, g.getguard(1));
        till(s, () => g.firstboost == 1, 5f).key("Up");
        // The guard drops from 6 to 3 only when a BOOST is spent.
        Assert.Equal(3, g.getguard(1));
        Assert.Equal(0, g.firstboost);
        s.run(0.3f);
        Assert.Equal("3", s.text("boostguardtimetext"));
        s.run(2.5f);
        // Still 3 at 2.8 s after the boost and back to 6 by 3.0 s, so the boosted guard lasts
        // about 3 s.
        Assert.Equal(3, g.getguard(1));
        s.run(0.2f);
        Assert.Equal(6, g.getguard(1));
        s.key("Down").run(0.1f);
        // Down sets the guard to 10 and leaves the command page at 1.
        Assert.Equal(10, g.getguard(1));
        Assert.Equal(1, page(g));
        clean(s);
    }

    // ---- knock-outs and the end (computer match)

    [Fact]
    public void knockout()
    {
        using var s = battle(1);
        var g = gm;
        string next = g.secondcharaname[1], fallen = g.secondcharaname[0];
        int nextnum = g.secondcharanumber[1];
        for (int i = 0; i < 100 && g.secondlife == 3; i++) s.key("Up", "Space");
        Assert.Equal(2, g.secondlife);
        var old = g.secondcharacter;
        s.run(0.5f);
        Assert.Equal("KNOCK", s.text("knocktexts[1]"));
        Assert.Equal(fallen, s.text("killedcharactertexts[1]"));
        Assert.Equal(fallen, g.secondcharaname[0]);
        // 0.5 + 0.9 = 1.4 s after the knock-out, past the 1 s mark.
        s.run(0.9f);                                                             // at 1 s the next comes in
        Assert.Equal(next, g.secondcharaname[0]);
        Assert.Equal(nextnum, g.secondcharanumber[0]);
        Assert.True(old == null);
        Assert.Equal(2, g.secondcharacter.GetComponent<playernumber>().player);
        Assert.Equal(g.secondmaxhp[0], g.secondhp[0]);
        Assert.Equal(3, g.firstlife);
        clean(s);
    }

    [Fact]
    public void lose()
    {
        using var s = battle(1);
        var g = gm;
        g.firstlife = 1;                                                         // the last fighter, nearly down
        g.firsthp[0] = 1;
        till(s, () => g.gamefinishtime > 0, 30f);
        Assert.Equal(0, g.firstlife);
        Assert.Equal(3, g.secondlife);
        s.run(1f).key("Up");                                                     // held still through the finish
        Assert.Equal(0, page(g));
        Assert.Equal(0, gamemanager.getlife(1));
        Assert.Equal(3, gamemanager.getlife(2));
        till(s, () => Engine.scene == "resultscene", 8f).run(1f);
        Assert.True(s.scr.has("youlosetext: YOU LOSE"));
        Assert.False(s.scr.has("youwintext: YOU WIN"));
        // The result scene comes only after the offline room has been left.
        Assert.False(PhotonNetwork.InRoom);
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH1", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("COMPUTERLOSE1", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("COMPUTER03LOSE1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("COMPUTERWIN1", 0));
        clean(s);
    }

    [Fact]
    public void league()
    {
        using var s = stage.menu(0).key("Space");
        till(s, () => Engine.scene == "gamescene", 3f).run(10f);
        var g = gm;
        Assert.False(PhotonNetwork.OfflineMode);
        Assert.True(PhotonNetwork.InRoom);
        Assert.True(PhotonNetwork.IsMasterClient);
        Assert.Equal(1, PhotonNetwork.CurrentRoom.PlayerCount);
        // The lone client created the room, so it is master and side 1.
        Assert.Equal(1, g.yournumber);
        Assert.Equal("Taro", s.text("firstnametext"));
        Assert.Equal(1, g.firstcharacter.GetComponent<playernumber>().player);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<playernumber>());    // no opponent, no start
        Assert.True(g.gamestarttime < 0);
        Assert.Equal("SEARCHING FOR AN ENEMY", s.text("matchingtext"));
        Assert.Equal("対戦相手を探しています", s.text("searchingforenemytext"));
        // the opponent leaves (the stand-in server brings none): a win, and the result's LP steps
        g.OnPlayerLeftRoom(PhotonNetwork.LocalPlayer);
        till(s, () => Engine.scene == "resultscene", 8f).run(14f);
        Assert.True(s.scr.has("youwintext: YOU WIN"));
        Assert.True(s.scr.has("lpchangetext: WIN+100"));
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("LEAGUEWIN", 0));
        Assert.True(PlayerPrefs.GetInt("LEAGUEPOINT", 0) > 0);
        // D5 pads to five digits, as 100 gives "00100".
        Assert.Equal(s.text("lpvaluetext"), PlayerPrefs.GetInt("LEAGUEPOINT", 0).ToString("D5"));
        clean(s);
    }

    // ---- stand-ins at work through the game's scripts

    [Fact]
    public void gamestartletters()
    {
        using var s = stage.menu(1).key("Space");
        till(s, () => Engine.scene == "gamescene", 3f);
        var g = gm;
        var letter = g.gamestarttexts[0];
        var home = letter.transform.localPosition;
        till(s, () => g.gamestarttime >= 0, 9f);
        Assert.True(letter.activeSelf);
        Assert.NotEqual(home, letter.transform.localPosition);                   // starts off its place
        s.run(0.45f);                                                            // in by delay + 0.25 s
        Assert.Equal(home, letter.transform.localPosition);
        Assert.Equal(Vector3.one, letter.transform.localScale);
        s.run(0.6f);                                                             // out from delay + 0.7 s
        var off = letter.transform.localPosition - home;
        // The letter leaves along one axis: 400 across or 250 up or down.
        Assert.True(Math.Abs(Math.Abs(off.x) - 400) < 1 || Math.Abs(Math.Abs(off.y) - 250) < 1, off.ToString());
        Assert.True(letter.transform.localScale.x < 0.01f || letter.transform.localScale.y < 0.01f);
        s.run(1f);                                                               // gone 2 s after callmove
        Assert.True(letter == null);
        clean(s);
    }

    [Fact]
    public void spawnrpc()
    {
        using var s = stage.menu(1).key("Space");
        till(s, () => Engine.scene == "gamescene", 3f).run(0.2f);
        var g = gm;
        Assert.True(PhotonNetwork.OfflineMode && PhotonNetwork.InRoom);
        var sides = UnityEngine.Object.FindObjectsOfType<playernumber>().Select(p => p.player).OrderBy(p => p);
        Assert.Equal(new[] { 1, 2 }, sides);
        var old = g.secondcharacter;
        // In an offline room every RPC target runs at once, so the new character is there before
        // any frame runs.
        g.photonView.RPC("spawncharacter", RpcTarget.AllBuffered, 2, 3);
        Assert.NotNull(g.secondcharacter.GetComponent<machthundervoltcontroller>());
        Assert.Equal(2, g.secondcharacter.GetComponent<playernumber>().player);
        Assert.True(g.secondcharacter.transform.localScale.x < 0);               // side 2 faces left
        // The replaced character is gone only after a frame has run.
        s.run(0.1f);
        Assert.True(old == null);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<playernumber>().Length);
        clean(s);
    }

    [Fact]
    public void sevolume()
    {
        var s = new stage();
        PlayerPrefs.SetString("NAME", "Taro");
        PlayerPrefs.SetFloat("SEVOLUME", 0.8f);
        // The prefs written under the first stage are handed to the second, so the game finds
        // SEVOLUME 0.8 when it loads.
        s.Dispose();
        using (s = stage.menu(1, s.prefs).key("Space"))
        {
            till(s, () => Engine.scene == "gamescene", 3f).run(0.2f);
            // Compared to 3 decimal places.
            Assert.Equal(0.8f, gm.secontroller.volume, 3);
            Assert.Equal(0.8f, gm.firstcharacter.GetComponent<AudioSource>().volume, 3);
            clean(s);
        }
    }
}
