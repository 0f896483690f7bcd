/*
 * Shared battle state for a two-sided, three-character-per-side match, plus the Photon RPCs that
 * play skill announcements, guard stances, boosted guards, guard hit effects and the opening
 * sequence on every client. Side 1 always works on the first* fields and objects. Any other side
 * number falls through to the second* fields. The guard RPCs share state: guardset and guardboost
 * lower a side's guard point, guardreset restores it, and the boosted-guard timer and particle
 * carry over from guardboost to guardreset. yournumber decides which client also shows the guard
 * HUD, while animations and particles play on every client.
 */
using Photon;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Audio;

public partial class gamemanager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Default sound-effect and music volumes, each starting at half.
    /// </summary>
    float sevolume = 0.5f;
    float bgmvolume = 0.5f;

    public GameObject[] characters = new GameObject[12];

    public int[] members = new int[3];

    /// <summary>
    /// Side this client controls, 1 or 2. The guard RPCs compare it to the acting side so that only
    /// that player's client fades the guard texts in or out.
    /// </summary>
    public int yournumber = 1;

    public int[] cooltime = new int[2];

    /// <summary>
    /// Starts far below zero. gamestart sets it to 0 when the match begins.
    /// </summary>
    public int gamestarttime = -100000;

    int commandpage = 1;

    int firsthpdelaytime = -1100;

    int secondhpdelaytime = -1100;

    int firstmpdelaytime = -1100;

    int secondmpdelaytime = -1100;

    /// <summary>
    /// Lives per side, starting at three each.
    /// </summary>
    public int firstlife = 3;
    public int secondlife = 3;

    int changetime = -5000;
    public int changetimecpu = -5000;

    /// <summary>
    /// Skill-announcement timers. callskill sets the acting side's timer to 20000 each time a
    /// banner is shown.
    /// </summary>
    int firstskilltriggertime = -10000;
    int secondskilltriggertime = -10000;

    /// <summary>
    /// Guard point per side. guardreset returns it to 10, guardset lowers it to 6 and guardboost
    /// lowers it to 3.
    /// </summary>
    int firstguardpoint = 10;
    int secondguardpoint = 10;

    /// <summary>
    /// Boosted-guard time per side. guardboost adds 30000 to it, first raising any negative value
    /// to 0. guardreset sets it to -5000.
    /// </summary>
    int firstguardboosttime = -10000;
    int secondguardboosttime = -10000;

    public int gamefinishtime = -10000;

    public int firstkilltime = -5000;
    public int secondkilltime = -5000;

    int combotime = -5000;

    public int suddendeathmulti = 1;

    float size = 5f;
    float matchingtextspacing = -80f;
    float searchingforenemyspacing = -100f;

    float suddendeathspacing = 800f;
    float getreadyspacing = 1000f;
    float vsspacing = 800f;

    float offlinestarttime = -5000f;

    float bereadyspacing = -70f;
    float gamespacing = -80f;

    bool cangonext = true;

    float[] ragstop = new float[2];
    float[] firstchangebareffect = new float[3];
    float[] secondchangebareffect = new float[3];
    float[] killedbareffect = new float[2];

    public int[] firstcharanumber = new int[3];
    public int[] secondcharanumber = new int[3];

    public int[] firstmaxhp = new int[3];
    public int[] firstmaxmp = new int[3];

    public int[] secondmaxhp = new int[3];
    public int[] secondmaxmp = new int[3];

    public int[] firsthp = new int[3];
    public int[] firstmp = new int[3];
    public int[] secondhp = new int[3];
    public int[] secondmp = new int[3];

    public int[] firstatk = new int[3];
    public int[] secondatk = new int[3];

    public int[] firstdef = new int[3];
    public int[] seconddef = new int[3];

    public int[] firstmpw = new int[3];
    public int[] secondmpw = new int[3];

    /// <summary>
    /// Nine entries, like the attack and magic name tables below. callskill indexes those tables
    /// with skillnumber, so a valid skill number is 0 to 8 for tables of this size.
    /// </summary>
    public int[] firstneedmp = new int[9];
    public int[] secondneedmp = new int[9];

    public int[] firstbsp = new int[3];
    public int[] secondbsp = new int[3];

    public int[] firstjob = new int[3];
    public int[] secondjob = new int[3];

    /// <summary>
    /// Ten-entry arrays for each side, one set each for attack, defense, mpw and bsp changes and
    /// the other listed effects. The first/second prefixes separate the two sides in the same way
    /// the RPCs below pick first* for side 1 and second* for side 2.
    /// </summary>
    int[] firstatkup = new int[10];
    int[] secondatkup = new int[10];
    int[] firstatkdown = new int[10];
    int[] secondatkdown = new int[10];

    int[] firstdefup = new int[10];
    int[] seconddefup = new int[10];
    int[] firstdefdown = new int[10];
    int[] seconddefdown = new int[10];

    int[] firstmpwup = new int[10];
    int[] secondmpwup = new int[10];
    int[] firstmpwdown = new int[10];
    int[] secondmpwdown = new int[10];

    int[] firstbspup = new int[10];
    int[] secondbspup = new int[10];
    int[] firstbspdown = new int[10];
    int[] secondbspdown = new int[10];

    int[] firstyakedodamage = new int[10];
    int[] secondyakedodamage = new int[10];

    int[] firstcounterrate = new int[10];
    int[] secondcounterrate = new int[10];

    int[] firstdamageshield = new int[10];
    int[] seconddamageshield = new int[10];

    /// <summary>
    /// Timer arrays matching the effect-value arrays above: one ten-entry array per effect kind and
    /// side.
    /// </summary>
    int[] firstatkuptime = new int[10];
    int[] secondatkuptime = new int[10];
    int[] firstatkdowntime = new int[10];
    int[] secondatkdowntime = new int[10];

    int[] firstdefuptime = new int[10];
    int[] seconddefuptime = new int[10];
    int[] firstdefdowntime = new int[10];
    int[] seconddefdowntime = new int[10];

    int[] firstmpwuptime = new int[10];
    int[] secondmpwuptime = new int[10];
    int[] firstmpwdowntime = new int[10];
    int[] secondmpwdowntime = new int[10];

    int[] firstbspuptime = new int[10];
    int[] secondbspuptime = new int[10];
    int[] firstbspdowntime = new int[10];
    int[] secondbspdowntime = new int[10];

    int[] firstyakedotime = new int[10];
    int[] secondyakedotime = new int[10];

    int[] firstyakedospan = new int[10];
    int[] secondyakedospan = new int[10];

    int[] firstyakedospantime = new int[10];
    int[] secondyakedospantime = new int[10];

    int[] firstcountertime = new int[10];
    int[] secondcountertime = new int[10];

    int[] firstmahitime = new int[10];
    int[] secondmahitime = new int[10];

    int[] firstcoolboosttime = new int[10];
    int[] secondcoolboosttime = new int[10];

    /// <summary>
    /// Name strings for each side and effect kind, again with ten entries each.
    /// </summary>
    string[] firstatkupname = new string[10];
    string[] secondatkupname = new string[10];
    string[] firstatkdownname = new string[10];
    string[] secondatkdownname = new string[10];

    string[] firstdefupname = new string[10];
    string[] seconddefupname = new string[10];
    string[] firstdefdownname = new string[10];
    string[] seconddefdownname = new string[10];

    string[] firstmpwupname = new string[10];
    string[] secondmpwupname = new string[10];
    string[] firstmpwdownname = new string[10];
    string[] secondmpwdownname = new string[10];

    string[] firstbspupname = new string[10];
    string[] secondbspupname = new string[10];
    string[] firstbspdownname = new string[10];
    string[] secondbspdownname = new string[10];

    string[] firstcountername = new string[10];
    string[] secondcountername = new string[10];

    string[] firstmahiname = new string[10];
    string[] secondmahiname = new string[10];

    string[] firstcoolboostname = new string[10];
    string[] secondcoolboostname = new string[10];

    /// <summary>
    /// Integer arrays of the same ten-entry shape for each effect kind and side.
    /// </summary>
    int[] firstatkupobj = new int[10];
    int[] secondatkupobj = new int[10];
    int[] firstatkdownobj = new int[10];
    int[] secondatkdownobj = new int[10];

    int[] firstdefupobj = new int[10];
    int[] seconddefupobj = new int[10];
    int[] firstdefdownobj = new int[10];
    int[] seconddefdownobj = new int[10];

    int[] firstmpwupobj = new int[10];
    int[] secondmpwupobj = new int[10];
    int[] firstmpwdownobj = new int[10];
    int[] secondmpwdownobj = new int[10];

    int[] firstyakedoobj = new int[10];
    int[] secondyakedoobj = new int[10];

    int[] firstcounterobj = new int[10];
    int[] secondcounterobj = new int[10];

    int[] firstdamageshieldobj = new int[10];
    int[] seconddamageshieldobj = new int[10];

    int[] firstmahiobj = new int[10];
    int[] secondmahiobj = new int[10];

    int[] firstcoolboostobj = new int[10];
    int[] secondcoolboostobj = new int[10];

    int[] firstbspupobj = new int[10];
    int[] secondbspupobj = new int[10];
    int[] firstbspdownobj = new int[10];
    int[] secondbspdownobj = new int[10];

    public string[] firstcharaname = new string[3];
    public string[] secondcharaname = new string[3];
    /// <summary>
    /// Skill-name tables that callskill reads. The first* tables serve side 1 and the second*
    /// tables serve side 2, split into attack and magic by attack1magic2.
    /// </summary>
    public string[] firstattackname = new string[9];
    public string[] secondattackname = new string[9];
    public string[] firstmagicname = new string[9];
    public string[] secondmagicname = new string[9];
    public string[] attackintros = new string[9];
    public string[] magicintros = new string[9];

    public GameObject[] firsthpbar = new GameObject[3];
    public GameObject[] secondhpbar = new GameObject[3];

    public GameObject[] firstmpbar = new GameObject[3];
    public GameObject[] secondmpbar = new GameObject[3];

    public GameObject[] firsthptext = new GameObject[3];
    public GameObject[] secondhptext = new GameObject[3];

    public GameObject[] firstmptext = new GameObject[3];
    public GameObject[] secondmptext = new GameObject[3];

    public GameObject[] firstcharatext = new GameObject[3];
    public GameObject[] secondcharatext = new GameObject[3];

    public GameObject[] firstsubbar = new GameObject[2];
    public GameObject[] secondsubbar = new GameObject[2];

    public GameObject[] commands = new GameObject[4];
    public GameObject[] commandtexts = new GameObject[4];

    public GameObject[] skillcommands = new GameObject[3];
    public GameObject[] skillcommandtexts = new GameObject[3];

    public GameObject[] mptexts = new GameObject[3];

    public GameObject[] boostwindows = new GameObject[3];
    public GameObject[] boosttexts = new GameObject[3];

    public GameObject[] changewindow = new GameObject[2];
    public GameObject[] changetext = new GameObject[2];
    public GameObject[] changejobtext = new GameObject[2];
    public GameObject[] changehptext = new GameObject[2];
    public GameObject[] changemptext = new GameObject[2];
    public GameObject[] changehpbar = new GameObject[2];
    public GameObject[] changempbar = new GameObject[2];

    public GameObject[] firsteffects = new GameObject[12];
    public GameObject[] secondeffects = new GameObject[12];

    public GameObject[] knocktexts = new GameObject[2];
    public GameObject[] outtexts = new GameObject[2];
    public GameObject[] killedplayertexts = new GameObject[2];
    public GameObject[] killedcharactertexts = new GameObject[2];
    public GameObject[] killedreds = new GameObject[2];
    public GameObject[] killedblacks = new GameObject[2];

    public GameObject[] firstchangebars = new GameObject[3];
    public GameObject[] secondchangebars = new GameObject[3];

    public GameObject[] defbreaks = new GameObject[4];

    public GameObject[] killedbars = new GameObject[2];

    public GameObject[] firstsubstatusbars = new GameObject[2];
    public GameObject[] secondsubstatusbars = new GameObject[2];

    /// <summary>
    /// Element 0 belongs to side 1 and element 1 to side 2. callskill animates these banners and
    /// writes the skill name or boost value into them.
    /// </summary>
    public GameObject[] skilltriggerobjects = new GameObject[2];
    public GameObject[] skilltriggertexts = new GameObject[2];

    public GameObject[] boosttriggerobjects = new GameObject[2];
    public GameObject[] boosttriggertexts = new GameObject[2];

    public GameObject[] gamesettextswin = new GameObject[7];
    public GameObject[] gamesettextslose = new GameObject[7];
    public GameObject[] perfecttexts = new GameObject[7];
    public GameObject[] winarrows = new GameObject[2];
    public GameObject[] losearrows = new GameObject[2];
    public GameObject[] perfectarrows = new GameObject[2];

    public GameObject[] firstcharacterwindows = new GameObject[3];
    public GameObject[] secondcharacterwindows = new GameObject[3];

    public GameObject[] characterobjects = new GameObject[12];

    public Sprite[] effects = new Sprite[7];
    public Sprite[] charactersprites = new Sprite[12];

    /// <summary>
    /// Nine opening-sequence texts. gamestart activates and moves every one, so all nine slots must
    /// be assigned.
    /// </summary>
    public GameObject[] gamestarttexts = new GameObject[9];
    public GameObject[] bmwaku = new GameObject[8];

    /// <summary>
    /// These static fields belong to the class, not to any one component, so their values stay set
    /// after this gamemanager is destroyed and can be read by code in another scene.
    /// </summary>
    static int totaltime = 0;

    static int firstdamage = 0;
    static int seconddamage = 0;

    static int yournumberstatic = 1;

    static int firstlp = 0;
    static int secondlp = 0;

    static int firstlifestatic = 0;
    static int secondlifestatic = 0;

    static int[] firstcharanumstatic = new int[3];
    static int[] secondcharanumstatic = new int[3];

    static int[] firsthpstatic = new int[3];
    static int[] secondhpstatic = new int[3];

    static int[] firstmaxhpstatic = new int[3];
    static int[] secondmaxhpstatic = new int[3];

    static string[] firstcharanamestatic = new string[3];
    static string[] secondcharanamestatic = new string[3];

	/// <summary>
	/// Plays one side's skill announcement on every client. A banner slides in while its text
	/// scrambles into the skill name. When boost is non-zero, a second panel shows that number.
	/// skillnumber is checked against the selected name table first, so an out-of-range number
	/// returns before any sound or animation starts.
	/// </summary>
	[PunRPC]
    public void callskill(int place, int skillnumber, int attack1magic2, int boost)
    {
        string[] skillnames;
        // place 1 selects side 1's tables. Every other value, including 0 or 3, selects side 2.
        // attack1magic2 == 1 selects attack names and any other value selects magic names.
        if (place == 1)
        {
            skillnames = attack1magic2 == 1 ? firstattackname : firstmagicname;
        }
        else
        {
            skillnames = attack1magic2 == 1 ? secondattackname : secondmagicname;
        }
        if (skillnames == null || skillnumber < 0 || skillnumber >= skillnames.Length)
        {
            return;
        }
		secontroller.PlayOneShot(warningse);
        if (place == 1)
        {
            // DOKill stops any banner tween still running from an earlier call, so a fast second
            // skill restarts the slide instead of fighting the old one. The position and scale are
            // then reset before the new tweens begin.
            skilltriggerobjects[0].transform.DOKill();
            skilltriggerobjects[0].transform.localPosition = new Vector3(-750f, 290f, 0f);
            // The Y scale starts at 0 and grows to 0.4 over 0.3 seconds, so the banner opens
            // vertically. Meanwhile it slides from x -750 to -600 over 2 seconds with OutExpo
            // easing, which covers most of the distance early.
            skilltriggerobjects[0].transform.localScale = new Vector3(0.4f, 0f, 0.4f);
            skilltriggerobjects[0].transform.DOLocalMoveX(-600f, 2f, false).SetEase(Ease.OutExpo);
            skilltriggerobjects[0].transform.DOScaleY(0.4f, 0.3f);
            firstskilltriggertime = 20000;
            skilltriggertexts[0].GetComponent<Text>().DOKill();
            if (attack1magic2 == 1)
            {
                // DOText writes the name over 1 second with rich text enabled and scrambles every
                // character type (ScrambleMode.All) until it settles on the final string.
                skilltriggertexts[0].GetComponent<Text>().DOText(firstattackname[skillnumber], 1f, true, ScrambleMode.All, null);
            }
            else
            {
                skilltriggertexts[0].GetComponent<Text>().DOText(firstmagicname[skillnumber], 1f, true, ScrambleMode.All, null);
            }
            // Zero means no boost, so the boost panel is left alone. Otherwise it is reset to Y
            // scale 0 at x -110, then slides to x 40 over 1 second while opening to 0.8 in 0.6
            // seconds.
            if (boost != 0)
            {
                boosttriggerobjects[0].transform.DOKill();
                boosttriggerobjects[0].transform.localPosition = new Vector3(-110f, -114.1f, 0f);
                boosttriggerobjects[0].transform.localScale = new Vector3(0.8f, 0f, 0.8f);
                boosttriggerobjects[0].transform.DOLocalMoveX(40f, 1f, false);
                boosttriggerobjects[0].transform.DOScaleY(0.8f, 0.6f);
                // Format "D" prints the boost as a plain decimal integer, for example 3 shows as
                // "3" and -2 as "-2".
                boosttriggertexts[0].GetComponent<Text>().text = boost.ToString("D");
            }
            return;
        }
		else
        {
            skilltriggerobjects[1].transform.DOKill();
            skilltriggerobjects[1].transform.localPosition = new Vector3(750f, 290f, 0f);
            // Side 2 mirrors side 1: it starts at x 750, slides to 600, and uses a negative X
            // scale so the banner faces the other way.
            skilltriggerobjects[1].transform.localScale = new Vector3(-0.4f, 0f, 0.4f);
            skilltriggerobjects[1].transform.DOLocalMoveX(600f, 2f, false).SetEase(Ease.OutExpo);
            skilltriggerobjects[1].transform.DOScaleY(0.4f, 0.3f);
            secondskilltriggertime = 20000;
            skilltriggertexts[1].GetComponent<Text>().DOKill();
            if (attack1magic2 == 1)
            {
                skilltriggertexts[1].GetComponent<Text>().DOText(secondattackname[skillnumber], 1f, true, ScrambleMode.All, null);
            }
            else
            {
                skilltriggertexts[1].GetComponent<Text>().DOText(secondmagicname[skillnumber], 1f, true, ScrambleMode.All, null);
            }
            if (boost != 0)
            {
                boosttriggerobjects[1].transform.DOKill();
                // The side-2 boost panel uses the same local coordinates as side 1's. Only the
                // object differs.
                boosttriggerobjects[1].transform.localPosition = new Vector3(-110f, -114.1f, 0f);
                boosttriggerobjects[1].transform.localScale = new Vector3(0.8f, 0f, 0.8f);
                boosttriggerobjects[1].transform.DOLocalMoveX(40f, 1f, false);
                boosttriggerobjects[1].transform.DOScaleY(0.8f, 0.6f);
                boosttriggertexts[1].GetComponent<Text>().text = boost.ToString("D");
            }
        }
    }

	/// <summary>
	/// Starts a normal guard for one side on every client. The guard point drops to 6 and the
	/// character's guardtrigger animation fires everywhere. The guard text fades in over 0.24
	/// seconds only on the guarding player's own client. Any playernumber other than 1 is treated
	/// as side 2.
	/// </summary>
	[PunRPC]
    public void guardset(int playernumber)
    {
		secontroller.PlayOneShot(guardse);
        if (playernumber == 1)
        {
            firstguardpoint = 6;
            if (yournumber == 1)
            {
                guardtext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
            }
            firstcharacter.GetComponent<Animator>().SetTrigger("guardtrigger");
        }
		else
        {
            secondguardpoint = 6;
            if (yournumber == 2)
            {
                guardtext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
            }
            secondcharacter.GetComponent<Animator>().SetTrigger("guardtrigger");
        }
    }

	/// <summary>
	/// Starts a boosted guard for one side on every client. The guard point drops to 3,
	/// boosted-guard time is added and a guard particle is spawned. The local HUD responds only on
	/// the owning client.
	/// </summary>
	[PunRPC]
    public void guardboost(int place)
    {
		secontroller.PlayOneShot(boostactivatese);
        if (place == 1)
        {
            firstguardpoint = 3;
            // A negative timer is raised to 0 first so that leftover negative values are not
            // carried into the new total. For example, -5000 after guardreset becomes 30000, while
            // 12000 still remaining becomes 42000.
            if (firstguardboosttime < 0)
            {
                firstguardboosttime = 0;
            }
            firstguardboosttime += 30000;
            // Any existing boosted-guard particle for this side is destroyed before a new one is
            // made, so each side has at most one at a time. guardreset only shrinks the particle,
            // so it is this step that removes it.
            if (firstboostguard != null)
            {
                Destroy(firstboostguard);
            }
            firstboostguard = Instantiate(boostguardparticle);
            firstboostguard.transform.position = new Vector3(-4.5f, -2.5f, 0f);
            if (yournumber == 1)
            {
                guardtext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
                boostedguardtext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
                boostguardtimetext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
                // The first command bounces up to y 75 and back to 45 in two 0.12-second steps.
                // The second step is queued in OnComplete so it starts only after the rise ends.
                commands[0].transform.DOLocalMoveY(75f, 0.12f, false).OnComplete(delegate
                {
                    commands[0].transform.DOLocalMoveY(45f, 0.12f, false).SetEase(Ease.InSine);
                });
                // The arrow turns a full -360 degrees in 0.24 seconds. FastBeyond360 makes it
                // actually spin; a plain rotation to an angle equal to the start would not move.
                commandarrow.transform.DORotate(new Vector3(0, 0, -360), 0.24f, RotateMode.FastBeyond360);
            }
			else
            {
                // Only clients other than player 1 decrement side 1's boost count in this method.
                // Player 1's own client takes the HUD branch above and leaves firstboost unchanged
                // here.
                firstboost--;
            }
        }
		else if (place == 2)
        {
            secondguardpoint = 3;
            if (secondguardboosttime < 0)
            {
                secondguardboosttime = 0;
            }
            secondguardboosttime += 30000;
            if (secondboostguard != null)
            {
                Destroy(secondboostguard);
            }
            secondboostguard = Instantiate(boostguardparticle);
            secondboostguard.transform.position = new Vector3(4.5f, -2.5f, 0f);
            if (yournumber == 2)
            {
                guardtext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
                boostedguardtext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
                boostguardtimetext.GetComponent<Text>().DOFade(1f, 0.24f).SetEase(Ease.Linear);
                commandarrow.transform.DORotate(new Vector3(0, 0, -360), 0.24f, RotateMode.FastBeyond360);
                commands[0].transform.DOLocalMoveY(75f, 0.12f, false).OnComplete(delegate
                {
                    commands[0].transform.DOLocalMoveY(45f, 0.12f, false).SetEase(Ease.InSine);
                });
            }
			else
            {
                // The same rule applies to side 2: only clients other than player 2 decrement
                // secondboost here.
                secondboost--;
            }
        }
    }

	/// <summary>
	/// Spawns a guard hit particle for one side on every client. boostused chooses the boosted
	/// particle prefab over the plain one. Side 1 spawns at x -5 and every other place value spawns
	/// at x 5, both at y -2.5.
	/// </summary>
	[PunRPC]
    public void guardactive(int place, bool boostused)
    {
		secontroller.PlayOneShot(guardactivese);
        if (place == 1)
        {
            if (boostused)
            {
                GameObject guardbgo = Instantiate(guardbparticle);
                guardbgo.transform.position = new Vector3(-5f, -2.5f, 0f);
                guardbgo.transform.localScale = new Vector3(1f, 1f, 1f);
                return;
            }
            GameObject leftguardgo = Instantiate(guardparticle);
            leftguardgo.transform.position = new Vector3(-5f, -2.5f, 0f);
            leftguardgo.transform.localScale = new Vector3(1f, 1f, 1f);
			return;
        }
        if (boostused)
        {
            GameObject guardbgo = Instantiate(guardbparticle);
            guardbgo.transform.position = new Vector3(5f, -2.5f, 0f);
            guardbgo.transform.localScale = new Vector3(1f, 1f, 1f);
            return;
        }
        // Of the four cases, only the unboosted side-2 particle is flipped on X with scale -1. The
        // boosted side-2 particle keeps scale 1.
        GameObject rightguardgo = Instantiate(guardparticle);
        rightguardgo.transform.position = new Vector3(5f, -2.5f, 0f);
        rightguardgo.transform.localScale = new Vector3(-1f, 1f, 1f);
    }

    /// <summary>
    /// Ends one side's guard on every client. The guard point returns to 10, the boosted-guard
    /// timer is set to -5000 and the guardbacktrigger animation plays. The guard texts fade out
    /// only on that side's own client.
    /// </summary>
    [PunRPC]
    public void guardreset(int place)
    {
        if (place == 1)
        {
            firstguardpoint = 10;
            // A negative value leaves no boosted-guard time, and the next guardboost raises it to
            // 0 before adding 30000.
            firstguardboosttime = -5000;
            if (firstboostguard != null)
            {
                // The particle shrinks to zero X and Y over 0.24 seconds but is not destroyed
                // here. The object stays referenced until the next guardboost destroys and
                // replaces it.
                firstboostguard.transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f).SetEase(Ease.InSine);
            }
            if (yournumber == 1)
            {
                guardtext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
                boostedguardtext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
                boostguardtimetext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
            }
            firstcharacter.GetComponent<Animator>().SetTrigger("guardbacktrigger");
        }
		else
        {
            secondguardpoint = 10;
            secondguardboosttime = -5000;
            if (secondboostguard != null)
            {
                secondboostguard.transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f).SetEase(Ease.InSine);
            }
            if (yournumber == 2)
            {
                guardtext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
                boostedguardtext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
                boostguardtimetext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
            }
            secondcharacter.GetComponent<Animator>().SetTrigger("guardbacktrigger");
        }
    }

    /// <summary>
    /// Static lookup from a character number to its display string. Numbers 0 to 3 each have a
    /// fixed name. Any other number, including negatives and 4 to 11, gives an empty string.
    /// </summary>
    public static string getenglishname(int charanumber)
    {
        string returnname = "";
        switch (charanumber)
        {
            case 0:
                returnname = "FLASH-THE-BULLET";
                break;
            case 1:
                returnname = "CASTLE-SHIELDER";
                break;
            case 2:
                returnname = "MAGICA-LA-MINIMALISM";
                break;
            case 3:
                returnname = "MACH-THUNDERVOLT";
                break;
            default:
                returnname = "";
                break;
        }
        return returnname;
    }

    /// <summary>
    /// Starts the match on every client. It plays the start sound, sets gamestarttime to 0 and runs
    /// the opening sequence.
    /// </summary>
    [PunRPC]
    public void gamestart()
    {
		secontroller.PlayOneShot(gamestartse);
        gamestarttime = 0;
        // The loop always covers nine slots, matching the size of gamestarttexts. Each entry must
        // exist and carry a gamesetcontroller component, or the call throws partway through. Each
        // text is activated before callmove(0.7f) is called on it.
        for (int i = 0; i < 9; i++)
        {
            gamestarttexts[i].SetActive(true);
            gamestarttexts[i].GetComponent<gamesetcontroller>().callmove(0.7f);
        }
    }
}
