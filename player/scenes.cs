// The scene setups Unity's scene files held: each scene's objects, the scripts on them, their wiring and
// inspector data. Fields left null get blank placeholders from the engine stand-in when a script awakes.
// Texts of a menu page live under a page object shown while the page's virtual camera is live (pages).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Cinemachine;
using Photon.Pun;
using Photon.Chat.Demo;
using Stubs;

/// <summary>
/// Each scene is a builder method that creates every object the scene needs and wires the fields
/// between them. Main checks the command-line scene against names, calls register, then loads one
/// scene by name.
/// </summary>
public static class scenes
{
    /// <summary>
    /// Main checks the scene argument against this list and prints it when the name is unknown. A
    /// scene added to register must also be added here to be reachable from the command line.
    /// </summary>
    public static readonly List<string> names = new List<string> { "openingscene", "menuscene", "gamescene", "resultscene", "samplescene", "chatdemo" };

    /// <summary>
    /// Each builder is handed over as a delegate, so no objects exist until Engine.loadscene runs
    /// it. Main calls this after Engine.reset and before the first load, so every name is
    /// registered by then.
    /// </summary>
    public static void register()
    {
        Engine.registerscene("openingscene", opening);
        Engine.registerscene("menuscene", menu);
        Engine.registerscene("gamescene", game);
        Engine.registerscene("resultscene", result);
        Engine.registerscene("samplescene", sample);
        Engine.registerscene("chatdemo", chat);
    }

    // ---- helpers
    static GameObject obj(string name, GameObject parent = null)
    {
        // SetParent with worldPositionStays false keeps the child's local position, rotation and
        // scale as they are, rather than changing them to hold its world placement.
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }
    // a blank object: GetComponent<engine type> adds what the script asks for
    static GameObject blank(string name, GameObject parent = null) => Engine.placeholder(obj(name, parent));
    /// <summary>
    /// Returns the object rather than the Text, so a caller can parent other objects under it or
    /// pass it to shown.
    /// </summary>
    static GameObject text(string name, string s, GameObject parent = null) { var g = blank(name, parent); g.AddComponent<Text>().text = s; return g; }
    /// <summary>
    /// Only the alpha is a parameter; RGB is always white. An alpha of 0 creates hidden text, as
    /// for BOOST, MASTERS and ONLINE in the opening. A showwhen added later overrides this alpha
    /// every frame.
    /// </summary>
    static GameObject tmp(string name, string s, float alpha = 1, GameObject parent = null)
    {
        var g = blank(name, parent); var t = g.AddComponent<TextMeshProUGUI>();
        t.text = s; t.color = new Color(1, 1, 1, alpha);
        return g;
    }
    /// <summary>
    /// The clip is a fresh AudioClip named after the object, so the source never starts with a null
    /// clip. The AudioSource is returned because controllers hold it in their secontroller and
    /// bgmcontroller fields.
    /// </summary>
    static AudioSource sound<T>(string name) where T : Component
    {
        var g = obj(name); g.AddComponent<T>();
        var a = g.AddComponent<AudioSource>(); a.clip = new AudioClip { name = name };
        return a;
    }
    /// <summary>
    /// The tutorial passes its own name, "serifucontroller", so it gets a second SE object beside
    /// the scene's main one.
    /// </summary>
    static AudioSource se(string name = "secontroller") => sound<secontrollerscript>(name);
    static AudioSource bgm(string name = "bgmcontroller") => sound<bgmcontrollerscript>(name);
    static GameObject camera()
    {
        // The camera sits at z = -10, behind the z = 0 plane where objects are placed by default.
        var g = obj("Main Camera"); g.AddComponent<Camera>();
        g.transform.position = new Vector3(0, 0, -10);
        return g;
    }
    /// <summary>
    /// Returns the new component. Callers take .gameObject when the field they fill wants the
    /// object.
    /// </summary>
    static T child<T>(GameObject parent, string name) where T : Component => obj(name, parent).AddComponent<T>();

    // sets a field (public or [SerializeField]) by name; "name[3]" sets an array element
    static void set(object target, string name, object value)
    {
        // For example, "nametexts[3]" has length 12 and b = 9. The substring from 10 with length
        // 12 - 9 - 2 = 1 gives "3", and name becomes "nametexts". The test b > 0 means a name that
        // starts with '[' is not read as an index.
        int i = -1, b = name.IndexOf('[');
        if (b > 0) { i = int.Parse(name.Substring(b + 1, name.Length - b - 2)); name = name.Substring(0, b); }
        // The flags let private [SerializeField] fields of the target's own class be found. A
        // misspelt name leaves f null, so the next line throws.
        var f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // With an index, the array must already be allocated on the target. The element is written
        // into that array, and an index past its end throws.
        if (i < 0) f.SetValue(target, value); else ((Array)f.GetValue(target)).SetValue(value, i);
    }
    /// <summary>
    /// The range is half-open: range("nametexts", 3, 6) gives nametexts[3], nametexts[4] and
    /// nametexts[5]. from == to gives an empty array.
    /// </summary>
    static string[] range(string name, int from, int to)
    {
        var r = new string[to - from];
        for (int i = from; i < to; i++) r[i - from] = name + "[" + i + "]";
        return r;
    }
    /// <summary>
    /// Only the opening, menu, battle, result and chat scenes build one. keys uses
    /// EventSystem.current for Tab and Enter.
    /// </summary>
    static EventSystem events() => obj("EventSystem").AddComponent<EventSystem>();

    // ---- opening
    static void opening()
    {
        var cam = camera();
        var oc = cam.AddComponent<openingcontroller>();
        events();
        // The opening controller's sound fields are filled straight from the sources that se and
        // bgm return.
        oc.secontroller = se(); oc.bgmcontroller = bgm();
        oc.ymacpresents = blank("ymacpresents");
        // The Image starts fully transparent. Through the showwhen below, PRESENTS is visible only
        // while this Image's alpha is above 0.01.
        oc.ymacpresents.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        shown(tmp("ymacpresents", "PRESENTS", 0, oc.ymacpresents)).source = oc.ymacpresents.GetComponent<Image>();
        oc.boost = tmp("boost", "BOOST", 0);
        oc.masters = tmp("masters", "MASTERS", 0);
        oc.online = tmp("online", "ONLINE", 0);
        oc.welcomeback = blank("welcomeback");
        // A zero size hides WELCOME through its showwhen until both sides of welcomeback grow past
        // 1.
        oc.welcomeback.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        oc.welcome = tmp("welcome", "WELCOME", 0, oc.welcomeback);
        shown(oc.welcome).area = oc.welcomeback.GetComponent<RectTransform>();
        oc.nameentryback = blank("nameentryback");
        // Height 20 but width 0 keeps the name label hidden until the width passes 1.
        oc.nameentryback.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 20);
        shown(text("nameentrylabel", "NAME (1-10文字・エンターキーで決定)", oc.nameentryback)).area = oc.nameentryback.GetComponent<RectTransform>();
        oc.nameentry = obj("nameentry", oc.nameentryback);
        var field = oc.nameentry.AddComponent<InputField>();
        // The string the field submits is dropped, and setname is called with no argument. keys
        // sends Return on Enter, which ends the edit of the selected field.
        field.onEndEdit.AddListener(s => oc.setname());
        // the scene's EventSystem has the name field as its first selected object
        EventSystem.current.SetSelectedGameObject(oc.nameentry);
    }

    /// <summary>
    /// Returns the showwhen so the caller can set either source or area. Update reads area whenever
    /// source is null, so one of the two must be set.
    /// </summary>
    static showwhen shown(GameObject g) => g.AddComponent<showwhen>();

    // ---- menu
    static readonly string[] modes = { "LEAGUE MATCH", "COMPUTER MATCH", "TEAM BUILD", "PRACTICE", "TUTORIAL", "STATISTICS", "OPTION", "CREDIT" };
    /// <summary>
    /// Entry i describes modes[i]. Both arrays need 8 entries, because menu indexes them for i from
    /// 0 to 7.
    /// </summary>
    static readonly string[] contents = {
        "オンラインで他のプレイヤーと対戦します。LPが変動します。",
        "CPUと対戦します。CPUの強さを選べます。",
        "チームの名前・キャラ・順番を編集します。",
        "ロボかかしを相手に技を練習します。",
        "バトルの遊び方と情報を見ます。",
        "リーグとCPU戦の戦績を見ます。",
        "音量・名前・サブウィンドウを設定します。",
        "クレジットを見ます。",
    };

    /// <summary>
    /// The menu's pages are shown and hidden by pages according to camera priority. Every named
    /// field is written onto menucontroller, directly or through set.
    /// </summary>
    static void menu()
    {
        var cam = camera();
        var m = cam.AddComponent<menucontroller>();
        events();
        m.secontroller = se(); m.musiccontroller = bgm("musiccontroller");
        // The other arrays indexed below, such as maintitletexts and backs, are written without
        // being created here, so they must already exist on menucontroller.
        m.characters = new GameObject[8];
        m.bmoboards = new GameObject[8];
        m.statusdetails = new GameObject[12];
        m.statusdetailtexts = new GameObject[12];
        characters(m);

        // virtual cameras: the main one at 10, the others resting at 9
        var view = cam.AddComponent<pages>();
        // Creates a camera with the given priority, stores its GameObject in the menucontroller
        // field named by field (an indexed name is allowed), and adds it to view.cams so pages
        // counts it when finding the top priority.
        CinemachineVirtualCamera vcam(string field, int priority = 9)
        {
            var v = obj(field).AddComponent<CinemachineVirtualCamera>(); v.Priority = priority;
            set(m, field, v.gameObject); view.cams.Add(v);
            return v;
        }
        // At priority 10 it is the only camera above the rest at 9, so only the pages tied to main
        // are active after the scene loads.
        var main = vcam("mainvirtualcamera", 10);
        var match = vcam("matchvirtualcamera"); var build = vcam("teambuildvirtualcamera"); var tutorial = vcam("tutorialvirtualcamera");
        var statusinfo = vcam("statusinfovirtualcamera"); var buffinfo = vcam("buffinfovirtualcamera"); var jobinfo = vcam("jobinfovirtualcamera");
        var modeinfo = vcam("modeinfovirtualcamera"); var tips = vcam("battletipsvirtualcamera"); var statistics = vcam("statisticsvirtualcamera");
        var option = vcam("optionvirtualcamera"); var credit = vcam("creditvirtualcamera");
        var change = new CinemachineVirtualCamera[3];
        // These go through set's indexed form, writing charachangevirtualcameras[0] to [2].
        for (int i = 0; i < 3; i++) change[i] = vcam("charachangevirtualcameras[" + i + "]");

        // a page: its objects are on screen while one of its cameras is live
        GameObject page(string name, string[] fields, params CinemachineVirtualCamera[] cams)
        {
            var p = obj(name);
            view.add(p, cams);
            foreach (var f in fields) set(m, f, blank(f, p));
            return p;
        }
        // welcomeparent and bereadyparent are created here, and the welcome and be-ready panels
        // below are parented to them, so this call must come first.
        var mainpage = page("mainpage", new[] { "lptext", "teamtext3", "welcomeparent", "bereadyparent" }, main);
        for (int i = 0; i < 8; i++)
        {
            m.maintitletexts[i] = tmp("maintitletexts[" + i + "]", modes[i], 1, mainpage);
            // a mode's description shows in its panel, open while the mode is highlighted
            m.backs[i] = blank("backs[" + i + "]", mainpage);
            // Height 0 hides the description through the showwhen on its text. backsizes holds 400
            // by 20, a size at which both sides exceed 1 and the text would show.
            m.backs[i].GetComponent<RectTransform>().sizeDelta = new Vector2(400, 0);
            m.contenttexts[i] = text("contenttexts[" + i + "]", "", m.backs[i]);
            shown(m.contenttexts[i]).area = m.backs[i].GetComponent<RectTransform>();
            m.contents[i] = contents[i];
            m.backsizes[i] = new Vector2(400, 20);
            m.titlefontsizes[i] = 20; m.titlefontsizes2[i] = 30; m.fontsizes[i] = 10;
        }
        // the welcome (after the opening) and be-ready (after a match) panels close within 1 s
        m.welcomeback = blank("welcomeback", m.welcomeparent); m.welcomelogo = blank("welcomelogo", m.welcomeparent);
        // At 400 by 83.6 both sides exceed 1, so WELCOME is visible when the scene loads.
        m.welcomeback.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 83.6f);
        shown(tmp("welcome", "WELCOME", 1, m.welcomeback)).area = m.welcomeback.GetComponent<RectTransform>();
        m.bereadyback = blank("bereadyback", m.bereadyparent);
        m.bereadyback.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 85);
        m.bereadyforthenext = tmp("bereadyforthenext", "BE READY FOR THE NEXT", 1, m.bereadyback);
        m.game = tmp("game", "GAME", 1, m.bereadyback);
        // The chained assignment gives both texts one shared area, so BE READY FOR THE NEXT and
        // GAME show and hide together.
        shown(m.bereadyforthenext).area = shown(m.game).area = m.bereadyback.GetComponent<RectTransform>();

        // Tied to every camera except main, so these titles are active whenever any other page's
        // camera is at the top priority.
        var titles2 = page("titles2", new string[0], match, build, tutorial, statusinfo, buffinfo, jobinfo, modeinfo, tips, statistics, option, credit, change[0], change[1], change[2]);
        for (int i = 0; i < 8; i++) m.maintitletexts2[i] = tmp("maintitletexts2[" + i + "]", modes[i], 0, titles2);

        // The match page fills nametexts, hptexts and jobtexts at indices 3 to 5, and the team
        // build page fills 0 to 2. The two pages share these arrays without overlapping.
        var matchpage = page("matchpage", concat(new[] { "matchtext", "lptext2", "teamtext2", "matchingparent" },
            range("nametexts", 3, 6), range("hptexts", 3, 6), range("jobtexts", 3, 6)), match);
        m.playtext = tmp("playtext", "PLAY", 1, matchpage); m.backtext = tmp("backtext", "BACK", 1, matchpage);

        // Also tied to the three character change cameras, so the team build page stays active
        // while a character change is open.
        var buildpage = page("teambuildpage", concat(new[] { "teamtext", "buildinfotext", "buildactiontext", "buildinfoback" },
            range("nametexts", 0, 3), range("hptexts", 0, 3), range("jobtexts", 0, 3), range("statusdetailtexts", 0, 12)), build, change[0], change[1], change[2]);
        m.teamnameinput = obj("teamnameinput", buildpage);
        // As with the name field, the submitted text is dropped and getteamname is called.
        m.teamnameinput.AddComponent<InputField>().onEndEdit.AddListener(s => m.getteamname());
        page("charachangepage", new[] { "changeatktext", "changempwtext", "changedeftext", "changehptext", "changemptext", "changebsptext", "changeasptext",
            "changeattacknametext", "changemagicnametext", "changenametext", "changejobtext", "cannotchangetext" }, change[0], change[1], change[2]);

        var tutorialpage = page("tutorialpage", new string[0], tutorial);
        string[] courses = { "BATTLE TUTORIAL (初級編)", "INFORMATION", "BATTLE TIPS" };
        for (int i = 0; i < 3; i++) m.tutorials[i] = tmp("tutorials[" + i + "]", courses[i], 1, tutorialpage);
        // The page call is evaluated as an argument first, so each info text is parented under its
        // newly created page.
        text("statusinfo", "HP:体力 / MP:魔法で使う / ATK:特技の威力 / MPW:魔法の威力 / DEF:防御 / BSP:BOOSTの溜まる速さ / ASP:行動の速さ", page("statusinfopage", new string[0], statusinfo));
        text("buffinfo", "バフ・デバフ: ATK・MPW・DEF・BSPの上昇と低下、火傷、麻痺、カウンター、ダメージシールド", page("buffinfopage", new string[0], buffinfo));
        text("jobinfo", "ATTACKER:特技が得意 / TANK:守りが得意 / WIZARD:魔法が得意 / BOOSTER:BOOSTが得意", page("jobinfopage", new string[0], jobinfo));
        text("modeinfo", string.Join(" / ", modes), page("modeinfopage", new string[0], modeinfo));
        text("battletips", "上:ATTACK 右:MAGIC 下:CHANGE 左:GUARD / MPが足りない魔法は出せない / BOOSTで技が強くなる", page("battletipspage", new string[0], tips));

        page("statisticspage", new[] { "playedleaguematchtext", "leaguewinstext", "leaguelosestext", "leaguecauseddamagetext", "leaguereceiveddamagetext",
            "leagueperfectratetext", "leaguewinratetext", "leagueloseratetext", "league03loseratetext", "lpbesttext", "lptext3",
            "playedcomputermatchtext", "computerwinstext", "computerlosestext", "computercauseddamagetext", "computerreceiveddamagetext",
            "computerperfectratetext", "computerwinratetext", "computerloseratetext", "computer03loseratetext", "cpulvtext" }, statistics);

        var optionpage = page("optionpage", new[] { "setext", "bgmtext", "subwindowtext" }, option);
        m.nameinputfield = obj("nameinputfield", optionpage);
        m.nameinputfield.AddComponent<InputField>().onEndEdit.AddListener(s => m.setname());
        // Adds a Button whose onClick runs click. keys invokes onClick when Enter is pressed on a
        // button selected with Tab.
        void button(string name, Action click) => obj(name, optionpage).AddComponent<Button>().onClick.AddListener(click);
        // Each "+" button passes true and each "-" button passes false.
        button("se+", () => m.setsevolume(true)); button("se-", () => m.setsevolume(false));
        button("bgm+", () => m.setbgmvolume(true)); button("bgm-", () => m.setbgmvolume(false));
        button("subwindow", m.setsubwindow);

        text("credit", "CREDIT / Unity・Photon PUN 2・DOTween・TextMeshPro・Cinemachine / この端末版ではそれらの代わりの部品で動いています",
            page("creditpage", new string[0], credit));
    }

    /// <summary>
    /// Keeps the order of the parts, so field names are created in the order they are listed.
    /// </summary>
    static string[] concat(params string[][] parts) { var r = new List<string>(); foreach (var p in parts) r.AddRange(p); return r.ToArray(); }

    // menucontroller's character tables: 0 FLASH-THE-BULLET, 1 CASTLE-SHIELDER, 2 MAGICA-LA-MINIMALISM,
    // 3 MACH-THUNDERVOLT. Skill names and MP costs are what each fighter's controller does and checks.
    static void characters(menucontroller m)
    {
        // Each table has 12 slots, and only indices 0 to 3 get values. The rest keep the default,
        // null or 0. Character 12, the scarecrow, is built separately in the battle scene.
        m.charanames = fill(12, "FLASH-THE-BULLET", "CASTLE-SHIELDER", "MAGICA-LA-MINIMALISM", "MACH-THUNDERVOLT");
        m.charahps = fill(12, 520, 720, 460, 560);
        m.charamps = fill(12, 150, 200, 260, 180);
        m.charaatks = fill(12, 70, 35, 30, 60);
        m.charampws = fill(12, 45, 45, 75, 50);
        m.charadefs = fill(12, 30, 70, 25, 35);
        m.charabsps = fill(12, 45, 30, 40, 70);
        m.charaasps = fill(12, "速い", "遅い", "普通", "速い");
        // Job numbers 0 to 3 follow the order of the job info page (ATTACKER, TANK, WIZARD,
        // BOOSTER) and match each character's intro text.
        m.charajobs = fill(12, 0, 1, 2, 3);
        // These MP costs match the MP given in the magic intros: for example, slot 2 holds 60, 70
        // and 50, matching MP60, MP70 and MP50 in the intros for MAGICA-LA-MINIMALISM.
        m.charaneedmps1 = fill(12, 30, 30, 60, 50);
        m.charaneedmps2 = fill(12, 50, 70, 70, 70);
        m.charaneedmps3 = fill(12, 60, 100, 50, 90);
        m.charaattacknames1 = fill(12, "単射", "盾撃", "スティックショット", "紫電斬");
        m.charaattacknames2 = fill(12, "三連射", "反攻", "テンションアップ", "富湧の気");
        m.charaattacknames3 = fill(12, "一撃の構え", "堅牢", "お昼寝", "燕返し");
        m.charamagicnames1 = fill(12, "超速弾", "魔・堅牢", "バーニング", "M・Bチャージ");
        m.charamagicnames2 = fill(12, "バレットレイン", "身代", "サンダーフラッシュ", "常湧の気");
        m.charamagicnames3 = fill(12, "炎弾", "投盾", "フラッドウェーブ", "雷鼓六電大玉撃");
        m.charaattackintros1 = fill(12, "弾を1発撃つ。威力70。", "盾で殴る。威力100。", "杖で突く。威力80。", "斬撃の波を3つ飛ばす。");
        m.charaattackintros2 = fill(12, "3連続で撃つ。威力50・50・100。", "3秒の間、受けた攻撃に反撃する。", "ATKとMPWが上がる。", "BSPが上がる。");
        m.charaattackintros3 = fill(12, "ATKとMPWが上がるが、DEFが下がる。", "DEFが上がる。", "眠ってHPとMPを回復し、ATKとMPWが上がる。", "波を飛ばして控えと交代する。");
        m.charamagicintros1 = fill(12, "素早い魔法弾。威力100。MP30。", "DEFが大きく上がる。MP30。", "炎を3つ飛ばす。火傷させることがある。MP60。", "BOOSTを溜める。MP50。");
        m.charamagicintros2 = fill(12, "弾の雨を4発降らせる。MP50。", "HPの半分を払い、ダメージシールドを張る。MP70。", "雷を落として麻痺させる。威力60。MP70。", "クールタイムが早く回復する。MP70。");
        m.charamagicintros3 = fill(12, "炎の弾で火傷させる。威力80。MP60。", "DEFを乗せた盾を投げる。威力150。MP100。", "防御を無視する波。威力120。MP50。", "雷の玉を6つ落とし、能力を下げることがある。MP90。");
        m.charaintros = fill(12, "弾丸で戦うアタッカー。", "盾で耐えるタンク。", "魔法が得意なウィザード。", "BOOSTを操るブースター。");
    }
    /// <summary>
    /// fill(12, 520, 720, 460, 560) gives 520, 720, 460, 560 followed by eight zeros. Passing more
    /// values than n makes Array.Copy throw.
    /// </summary>
    static T[] fill<T>(int n, params T[] first) { var a = new T[n]; Array.Copy(first, a, first.Length); return a; }

    // ---- battle
    static void game()
    {
        var cam = camera();
        var gm = cam.AddComponent<gamemanager>();
        // The PhotonView sits on the same camera object as gamemanager.
        cam.AddComponent<PhotonView>();
        var effects = cam.AddComponent<damageeffectcontroller>();
        var sprites = cam.AddComponent<characterspritereturner>();
        events();
        gm.secontroller = se(); gm.bgmcontroller = bgm();
        // character 12 (the scarecrow) needs 13 entries; effects is indexed up to 12
        gm.characters = new GameObject[13];
        gm.characterobjects = new GameObject[13];
        gm.charactersprites = new Sprite[13];
        gm.effects = new Sprite[13];
        sprites.sprites = new Sprite[13]; sprites.mainpos = new Vector3[13]; sprites.subpos = new Vector3[13];
        // the GAMESTART banner, a letter each, shown by gamestart()
        for (int i = 0; i < 9; i++)
        {
            // "GAMESTART" has 9 letters, one per loop pass. Each letter object starts inactive.
            var g = gm.gamestarttexts[i] = text("gamestarttexts[" + i + "]", "GAMESTART"[i].ToString());
            g.AddComponent<gamesetcontroller>();
            g.SetActive(false);
        }

        // the matching frame's waiting texts; statusload of the second side overwrites them once a match forms
        gm.matchingtext = tmp("matchingtext", "SEARCHING FOR AN ENEMY");
        gm.searchingforenemytext = tmp("searchingforenemytext", "対戦相手を探しています");

        // the guard labels, faded in by guardset/guardboost
        gm.guardtext = text("guardtext", "GUARD"); gm.boostedguardtext = text("boostedguardtext", "B-GUARD");
        // The chained assignment starts both labels fully transparent.
        gm.guardtext.GetComponent<Text>().color = gm.boostedguardtext.GetComponent<Text>().color = new Color(1, 1, 1, 0);

        var tut = obj("tutorial");
        var tc = tut.AddComponent<tutorialcontroller>();
        // Made inactive right away, so the tutorial stays inert until something activates it.
        tut.SetActive(false);
        tc.manager = gm; tc.secontroller = se("serifucontroller");
        // Both windows get local positions here: the tutorial window at (500, 1000) and the effect
        // window at (400, 0).
        tc.tutorialwindow = blank("tutorialwindow"); tc.tutorialwindow.transform.localPosition = new Vector3(500, 1000, 0);
        tc.tutorialtext = text("tutorialtext", "", tc.tutorialwindow);
        tc.effectwindow = blank("effectwindow"); tc.effectwindow.transform.localPosition = new Vector3(400, 0, 0);
        set(gm, "tutorial", tut); set(gm, "tutorialwindow", tc.tutorialwindow);

        var dt = Engine.prefab("damagetext");
        dt.AddComponent<Text>(); dt.AddComponent<damagetextcontroller>();
        effects.damagetext = dt; effects.canvas = obj("canvas");

        var counter = Engine.prefab("counterarrow"); counter.AddComponent<countercontroller>();
        set(gm, "counterarrow", counter);
        // gm.defbreaks must already hold at least 4 slots.
        for (int i = 0; i < 4; i++) { var d = Engine.prefab("defbreaks[" + i + "]"); d.AddComponent<defbreakcontroller>(); gm.defbreaks[i] = d; }
        set(gm, "changeobject", sphere("changeobject"));

        // Slots 0 to 3 and 12 are filled; slots 4 to 11 of the 13 stay null.
        gm.characters[0] = flashthebullet();
        gm.characters[1] = fighter<castleshieldercontroller>("castleshielder");
        gm.characters[2] = magicala();
        gm.characters[3] = mach();
        var scarecrow = fighter<fcharactertemplate>("scarecrow");
        // The scarecrow's controller is fcharactertemplate, and its bullet is a sprite child just
        // as for FLASH-THE-BULLET.
        scarecrow.GetComponent<fcharactertemplate>().bullet = child<SpriteRenderer>(scarecrow, "bullet").gameObject;
        gm.characters[12] = scarecrow;
    }

    // a fighter prefab: playernumber, its controller, an Animator and its own SE source
    static GameObject fighter<T>(string name) where T : MonoBehaviour
    {
        var p = Engine.prefab(name);
        p.AddComponent<playernumber>(); p.AddComponent<Animator>();
        p.AddComponent<secontrollerscript>(); var a = p.AddComponent<AudioSource>();
        var c = p.AddComponent<T>();
        // GetField with only a name finds public fields. A controller whose secontroller is not
        // public does not get this fighter's AudioSource.
        if (typeof(T).GetField("secontroller") != null) set(c, "secontroller", a);
        return p;
    }
    static GameObject prefab<T>(string name, bool sprite = false) where T : Component
    {
        var p = Engine.prefab(name); p.AddComponent<T>();
        // With sprite set, the prefab also gets a SpriteRenderer beside T.
        if (sprite) p.AddComponent<SpriteRenderer>();
        return p;
    }
    static GameObject sphere(string name)
    {
        var p = Engine.prefab(name); var s = p.AddComponent<changespherecontroller>();
        // The controller's children array must already hold at least 4 slots.
        for (int i = 0; i < 4; i++) s.children[i] = obj("children[" + i + "]", p);
        return p;
    }

    static GameObject flashthebullet()
    {
        var p = fighter<flashthebulletcontroller>("flashthebullet");
        var c = p.GetComponent<flashthebulletcontroller>();
        c.bullet = child<SpriteRenderer>(p, "bullet").gameObject;
        c.magicbullet = child<SpriteRenderer>(p, "magicbullet").gameObject;
        c.firebullet = child<SpriteRenderer>(p, "firebullet").gameObject;
        // rainbullet is a separate prefab, not a child of the fighter, unlike the three bullets
        // above it.
        c.rainbullet = prefab<bulletraincontroller>("rainbullet", true);
        return p;
    }
    static GameObject magicala()
    {
        var p = fighter<magicalaminimalismcontroller>("magicalaminimalism");
        var c = p.GetComponent<magicalaminimalismcontroller>();
        c.fire1 = obj("fire1", p); c.fire2 = obj("fire2", p); c.fire3 = obj("fire3", p);
        c.magicafire = prefab<magicafirecontroller>("magicafire", true);
        c.flash = prefab<flashcontroller>("flash", true);
        c.thunder = prefab<SpriteRenderer>("thunder");
        return p;
    }
    static GameObject mach()
    {
        var p = fighter<machthundervoltcontroller>("machthundervolt");
        var c = p.GetComponent<machthundervoltcontroller>();
        // c.raikos must already hold 6 slots. Each is a plain child of the fighter.
        for (int i = 0; i < 6; i++) c.raikos[i] = obj("raikos[" + i + "]", p);
        c.swordwave1 = prefab<shidenwavecontroller>("swordwave1", true);
        c.swordwave2 = prefab<shidenwavecontroller>("swordwave2", true);
        c.tsubamewave = prefab<shidenwavecontroller>("tsubamewave", true);
        c.raikoball = prefab<raikoballcontroller>("raikoball", true);
        c.changesphere = sphere("changesphere");
        return p;
    }

    // ---- result
    static void result()
    {
        var cam = camera();
        var rc = cam.AddComponent<resultcontroller>();
        var sprites = cam.AddComponent<characterspritereturner>();
        events();
        rc.secontroller = se(); rc.bgmcontroller = bgm();
        // Sized 13 like the battle scene's arrays, so character number 12 has a slot.
        rc.characterobjects = new GameObject[13];
        // the result banner: the other one is parked off screen at Start
        rc.youwinback = blank("youwinback"); rc.youwintext = tmp("youwintext", "YOU WIN", 1, rc.youwinback);
        rc.youloseback = blank("youloseback"); rc.youlosetext = tmp("youlosetext", "YOU LOSE", 1, rc.youloseback);
        // The sprite returner's three arrays are sized 13, the same as in the battle scene.
        sprites.sprites = new Sprite[13]; sprites.mainpos = new Vector3[13]; sprites.subpos = new Vector3[13];
    }

    // ---- Photon sample
    static void sample()
    {
        // This scene creates no EventSystem.
        camera();
        obj("samplemanager").AddComponent<samplemanager>();
        var board = obj("leaderboard");
        set(board.AddComponent<leaderboard>(), "label", board.AddComponent<TextMeshProUGUI>());
        obj("avatar").AddComponent<avatarview>();

        var bullet = Engine.prefab("bullet");
        var bc = bullet.AddComponent<bulletcontroller>();
        bullet.AddComponent<Collider2D>(); bullet.AddComponent<SpriteRenderer>();
        // The bullet prefab is scaled to 0.2 in x and y.
        bullet.transform.localScale = new Vector3(0.2f, 0.2f, 1);

        var ball = Engine.prefab("testball");
        ball.AddComponent<PhotonView>();
        // avatarview reads this Image's fillAmount to print stamina.
        ball.AddComponent<avatercontroller>().staminabar = child<Image>(ball, "staminabar");
        ball.AddComponent<TextMeshPro>();
        ball.AddComponent<avaternamedisplay>();
        set(ball.AddComponent<firebulletcontroller>(), "bulletprefab", bc);
        ball.AddComponent<bullethitcontroller>();
        ball.AddComponent<Collider2D>(); ball.AddComponent<SpriteRenderer>();
        // Registered under the name "testball".
        Network.registerprefab("testball", ball);
    }

    // ---- Photon Chat demo controls
    static void chat()
    {
        camera();
        events();
        var gui = obj("ChatGui").AddComponent<Photon.Chat.Demo.ChatGui>();
        gui.CurrentChannelText = text("CurrentChannel", "").GetComponent<Text>();
        var selectors = obj("ChannelSelectors");
        string[] channels = { "general", "random" };
        for (int i = 0; i < channels.Length; i++)
        {
            // Selector i gets the name "ChannelSelector i+1", and its Text child has the same
            // name. SetChannel runs after that Text child exists.
            var name = "ChannelSelector " + (i + 1);
            var s = obj(name, selectors).AddComponent<ChannelSelector>();
            obj(name, s.gameObject).AddComponent<Text>();
            s.SetChannel(channels[i]);
        }
        var checker = obj("ChatAppIdCheckerUI").AddComponent<ChatAppIdCheckerUI>();
        checker.Description = text("Description", "").GetComponent<Text>();
        // the settings a chat client would connect with
        var c = PhotonNetwork.PhotonServerSettings.AppSettings.GetChatSettings();
        // InvariantCulture keeps the number and boolean formats the same on any system locale. A
        // null FixedRegion or Server is printed as a placeholder phrase instead of an empty value.
        text("ChatSettings", string.Format(CultureInfo.InvariantCulture, "AppIdChat={0} AppVersion={1} FixedRegion={2} Server={3} Port={4} Protocol={5} EnableProtocolFallback={6} NetworkLogging={7}",
            c.AppIdChat, c.AppVersion, c.FixedRegion ?? "(best region)", c.Server ?? "(default name server)", c.Port, c.Protocol, c.EnableProtocolFallback, c.NetworkLogging));
    }
}

// Stands in for what the renderer shows: the text is visible while a source graphic is (alpha > 0) or
// while an area has a size (a mask growing open).
public class showwhen : MonoBehaviour
{
    /// <summary>
    /// When source is set it decides visibility, and area is not read.
    /// </summary>
    internal Graphic source;
    internal RectTransform area;
    void Update()
    {
        // For example, an area of 400 by 0 is off, and 400 by 20 is on. A source alpha of 0.01 or
        // below counts as hidden.
        bool on = source != null ? source.color.a > 0.01f : area.sizeDelta.x > 1 && area.sizeDelta.y > 1;
        // Every Graphic on the object gets an alpha of exactly 0 or 1 each frame, overriding
        // whatever alpha tmp or text gave it.
        foreach (var g in GetComponents<Graphic>()) { var c = g.color; c.a = on ? 1 : 0; g.color = c; }
    }
}

// The menu's cameras: a page's objects are on screen (active) while one of its virtual cameras has the
// highest priority, as Cinemachine shows the live camera.
public class pages : MonoBehaviour
{
    /// <summary>
    /// Every registered camera counts toward the top priority, including those tied to no page.
    /// </summary>
    internal readonly List<CinemachineVirtualCamera> cams = new List<CinemachineVirtualCamera>();
    readonly List<(GameObject, CinemachineVirtualCamera[])> list = new List<(GameObject, CinemachineVirtualCamera[])>();
    internal void add(GameObject page, CinemachineVirtualCamera[] by) { list.Add((page, by)); show(); }
    void Update() => show();
    void show()
    {
        // For example, with main at 10 and the rest at 9, only the main page is on. Raising the
        // match camera to 11 turns on the match page and titles2. When two cameras tie at the top,
        // all their pages show.
        int top = int.MinValue;
        foreach (var c in cams) top = Math.Max(top, c.Priority);
        foreach (var (page, by) in list)
        {
            bool on = false;
            foreach (var c in by) on |= c.Priority == top;
            // SetActive is called only when the state changes, not on every frame.
            if (page.activeSelf != on) page.SetActive(on);
        }
    }
}

// What the picture shows of the Photon sample: each avatar's name, place and stamina, and the shots fired.
public class avatarview : MonoBehaviour
{
    /// <summary>
    /// The highest bulletcontroller Id + 1 seen so far. It never decreases, so bullets that no
    /// longer exist stay counted.
    /// </summary>
    int shots;
    Text label;
    void Awake() => label = gameObject.AddComponent<Text>();
    void Update()
    {
        var parts = new List<string>();
        foreach (var a in FindObjectsOfType<avatercontroller>())
        {
            var p = a.transform.position;
            // The name comes from the avatar's TextMeshPro text, and fillAmount 0.75 prints as
            // 75%.
            parts.Add(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:F1}, {2:F1}) stamina {3:F0}%", a.GetComponent<TextMeshPro>().text, p.x, p.y, a.staminabar.fillAmount * 100));
        }
        // For example, bullets with Ids 0 to 4 seen at some point give shots = 5.
        foreach (var b in FindObjectsOfType<bulletcontroller>()) shots = Math.Max(shots, b.Id + 1);
        // With no avatars the label is empty, and the shot count is not printed either.
        label.text = string.Join("\n", parts) + (parts.Count > 0 ? "\nshots fired: " + shots : "");
    }
}
