// The mended slips, each seen through the game: the side 2 fighter's skills driven by gamemanager's
// own RPCs (actiontrigger, boostactivate) during the intro, before the computer plays; the menu's draw of
// the computer team; the practice opponent's name.
using System.Linq;
using Xunit;
using UnityEngine;
using Photon.Pun;
using Stubs;
using static battletests;

/// <summary>
/// Drives side 2's skills through the RPCs gamemanager itself receives, then steps the stage clock
/// and checks HP, boost, burn ticks and stats on side 1. versus copies the menu's per-character
/// tables into menucontroller's static cpu arrays before gamescene loads, so the battle is built
/// from those statics; act sends boostactivate ahead of actiontrigger. The tests share the global
/// gm, so each one ends with clean(s) and disposes its stage with using.
/// </summary>
public class slipstests
{
    // a computer match against the team cpu (menu's tables, unscaled), in gamescene before GAMESTART
    static stage versus(params int[] cpu)
    {
        // menu(1) provides the menucontroller whose per-character arrays are read below.
        var s = stage.menu(1);
        var m = Object.FindObjectOfType<menucontroller>();
        for (int i = 0; i < 3; i++)
        {
            int c = cpu[i];
            menucontroller.charanumcpu[i] = c;
            menucontroller.hpcpu[i] = m.charahps[c]; menucontroller.mpcpu[i] = m.charamps[c];
            menucontroller.atkcpu[i] = m.charaatks[c]; menucontroller.mpwcpu[i] = m.charampws[c];
            menucontroller.defcpu[i] = m.charadefs[c]; menucontroller.bspcpu[i] = m.charabsps[c];
            menucontroller.charanamecpu[i] = m.charanames[c]; menucontroller.jobcpu[i] = m.charajobs[c];
            // Each member owns three skill slots, so slot j of member i sits at 3*i+j; member 2
            // uses indices 6 to 8.
            menucontroller.needmpcpu[3 * i] = m.charaneedmps1[c]; menucontroller.needmpcpu[3 * i + 1] = m.charaneedmps2[c]; menucontroller.needmpcpu[3 * i + 2] = m.charaneedmps3[c];
            menucontroller.attacknamecpu[3 * i] = m.charaattacknames1[c]; menucontroller.attacknamecpu[3 * i + 1] = m.charaattacknames2[c]; menucontroller.attacknamecpu[3 * i + 2] = m.charaattacknames3[c];
            menucontroller.magicnamecpu[3 * i] = m.charamagicnames1[c]; menucontroller.magicnamecpu[3 * i + 1] = m.charamagicnames2[c]; menucontroller.magicnamecpu[3 * i + 2] = m.charamagicnames3[c];
        }
        // Half a second is enough for gamescene to start while the intro is still running.
        return s.load("gamescene").run(0.5f);
    }
    // side 2 fires skill n (1-3 ATTACK, 4-6 MAGIC) with boost reserved, as the game sends it
    static void act(int n, int boost)
    {
        gm.photonView.RPC("boostactivate", RpcTarget.AllViaServer, 2, boost);
        gm.photonView.RPC("actiontrigger", RpcTarget.AllViaServer, n, 2);
    }

    [Fact]
    public void toujunnmpw()
    {
        var hits = new int[2];
        int k = 0;
        foreach (int mpw in new[] { 10, 300 })                                   // side 1's MPW must not count
        {
            using var s = versus(1, 0, 2);
            var g = gm;
            // Only side 1's first member is set, because that is the member whose HP the throw
            // reduces.
            g.firstmpw[0] = mpw;
            int hp = g.firsthp[0];
            act(6, 0);                                                           // 投盾
            s.run(5.3f);
            // No damage has landed by 5.3 s, so the drop measured next comes from the throw alone.
            Assert.Equal(hp, g.firsthp[0]);
            s.run(0.3f);                                                         // the throw lands at 5416 ms
            hits[k++] = hp - g.firsthp[0];
            // A negative gamestarttime means the intro has not ended, so the computer has not yet
            // acted on HP.
            Assert.True(g.gamestarttime < 0);
            clean(s);
        }
        // The first run must do damage, and the equal second run shows a 30-fold change in MPW
        // left the damage untouched.
        Assert.True(hits[0] > 0);
        Assert.Equal(hits[0], hits[1]);
    }

    [Fact]
    public void templateboost()
    {
        using var s = battletests.battle(3);
        var g = gm;
        act(1, 1);
        s.run(0.1f);
        Assert.Equal(1, g.boostget(2));
        s.run(2f);                                                               // its shot ends at 1833 ms
        // The reserved boost is cleared once the shot is over.
        Assert.Equal(0, g.boostget(2));
        clean(s);
    }

    [Fact]
    public void burnandraikoscale()
    {
        // magicafire: side 2 (boost 1) burns side 1 (boost 0) at rate 12 × (1+2)/2
        bool burned = false;
        // Burning is random, so up to eight seeds are tried until one burns; 12 × (1+2)/2 = 18, so
        // each tick is 18% of side 2's MPW.
        for (int seed = 1; seed <= 8 && !burned; seed++)
        {
            using var s = versus(2, 0, 1);
            Random.InitState(seed);
            var g = gm;
            act(4, 1);                                                           // バーニング
            s.run(3.5f);
            // Zero entries are slots with no burn, so only nonzero ticks are checked.
            var dmg = get<int[]>(g, "firstyakedodamage").Where(d => d != 0).ToArray();
            foreach (var d in dmg) Assert.Equal(g.secondmpw[0] * 18 / 100, d);
            burned = dmg.Length > 0;
            // After the burn, side 2 still holds its boost of 1.
            Assert.Equal(1, g.boostget(2));
            clean(s);
        }
        Assert.True(burned);
        // flashthebullet's fire shot: side 2 burns side 1 at rate 60 × (0+2)/2, as side 1's shot does
        using (var s = versus(0, 1, 2))
        {
            var g = gm;
            act(6, 0);                                                           // 炎弾
            s.run(3f);
            // With boost 0 the rate is 60 × 2/2 = 60, so one entry must equal 60% of MPW.
            Assert.Contains(g.secondmpw[0] * 60 / 100, get<int[]>(g, "firstyakedodamage"));
            clean(s);
        }
        // raikoball: ATK/MPW/DEF down at -15 × (1+2)/2 = -22
        bool lowered = false;
        for (int seed = 1; seed <= 8 && !lowered; seed++)
        {
            using var s = versus(3, 0, 1);
            Random.InitState(seed);
            var g = gm;
            int[] before = { g.getstatus(1, 1), g.getstatus(2, 1), g.getstatus(3, 1) };
            act(6, 1);                                                           // 雷鼓六電大玉撃
            var last = new System.Collections.Generic.Dictionary<raikoballcontroller, Vector3>();
            // Stepping frame by frame keeps each ball's last position, even for balls that are
            // gone by the end.
            for (int f = 0; f < (int)(6.5f / Engine.step); f++)
            {
                s.run(Engine.step);
                foreach (var b in Object.FindObjectsOfType<raikoballcontroller>()) last[b] = b.transform.position;
            }
            Assert.Equal(6, last.Count);                                         // each ball lands on the line y = -4
            Assert.All(last.Values, p => Assert.InRange(p.y, -4.5f, -3.5f));
            Assert.True(g.gamestarttime < 0);
            for (int k = 0; k < 3; k++)
            {
                int now = g.getstatus(k + 1, 1);
                // The debuff need not reach every member, so unchanged stats are skipped.
                if (now == before[k]) continue;
                // 100 × 100 / 122 truncates to 81, so a stat of 200 becomes 200 × 81 / 100 = 162.
                Assert.Equal(before[k] * (100 * 100 / 122) / 100, now);
                lowered = true;
            }
            clean(s);
        }
        Assert.True(lowered);
    }

    [Fact]
    public void setenemydistinct()
    {
        using var s = new stage();
        PlayerPrefs.SetString("NAME", "Taro");
        s.load("menuscene").run(0.2f);
        var m = Object.FindObjectOfType<menucontroller>();
        // Over 200 seeds, setenemy must pick three different characters, each in 0 to 3.
        for (int seed = 0; seed < 200; seed++)
        {
            Random.InitState(seed);
            m.setenemy();
            var c = menucontroller.getcharanumcpu();
            Assert.Equal(3, c.Distinct().Count());
            Assert.All(c, n => Assert.InRange(n, 0, 3));
        }
    }

    [Fact]
    public void practicename()
    {
        // Clearing the name first shows that the practice battle writes the opponent's name
        // itself.
        menucontroller.charanamecpu[0] = "";
        using var s = battletests.battle(3);
        Assert.Equal("ロボかかし", menucontroller.getcharanamecpu()[0]);
        Assert.Equal("ロボかかし", s.text("secondcharatext[0]"));
        clean(s);
    }
}
