/*
 * Runs the title menu scene: it reads saved settings and records from PlayerPrefs, animates an
 * eight-entry menu with DOTween, and switches Cinemachine cameras by raising one camera's priority
 * to 11 and dropping the previous one to 9. Update is a state machine keyed on windownum (0 while
 * browsing the menu, mode + 1 once an entry is opened) and, inside team building, on
 * buildwindowpos. movebindtime is an input lockout that every key handler in Update checks and
 * many handlers set. teamselect copies a saved team's roster rows into the public static arrays,
 * and the match path fills the computer arrays, sets the offline, practice and tutorial flags and
 * then loads the gamescene scene; static getters expose all of this. Many steps run later through
 * DOVirtual.DelayedCall, so state and visuals change in timed stages rather than at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Cinemachine;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;
using RandomT = UnityEngine.Random;
using Ease = DG.Tweening.Ease;

/// <summary>
/// One MonoBehaviour holds both the menu's scene references and the static match setup. Static
/// fields outlive the scene that created them, so the values set here are still there after the
/// scene change.
/// </summary>
public class menucontroller : MonoBehaviour
{	
	/// <summary>
	/// Computer difficulty, kept between 1 and 5 by the C/V and arrow handlers. Because it is
	/// static, the chosen level survives a reload of this scene; setcpudifficulty turns it into
	/// cpustatusmulti and cpuwaittime.
	/// </summary>
	public static int cpulevel = 1;
	/// <summary>
	/// Computer stat multiplier in tenths: a roster value is scaled as value * cpustatusmulti / 10
	/// with integer division. Start calls setcpudifficulty, which sets it to 8 through 12 for
	/// levels 1 to 5, so this initial 6 is replaced before any match is set up.
	/// </summary>
	public static int cpustatusmulti = 6;
	/// <summary>
	/// Roster index for each of the player's three team slots. teamselect writes it and the order
	/// swap changes it in place; every other per-slot player array is filled from the roster tables
	/// at these indexes.
	/// </summary>
	public static int[] charanum = new int[3];
	public static int[] hp = new int[3];
	public static int[] mp = new int[3];
	public static int[] atk = new int[3];
	public static int[] mpw = new int[3];
	public static int[] def = new int[3];
	public static int[] bsp = new int[3];
	/// <summary>
	/// Three entries per slot: entry 3*slot + k holds skill k of that slot, so slot 2's third skill
	/// is at index 8. attackname, magicname and both intro arrays use the same layout.
	/// </summary>
	public static int[] needmp = new int[9];
	public static string[] attackname = new string[9];
	public static string[] magicname = new string[9];
	public static string[] attackintro = new string[9];
	public static string[] magicintro = new string[9];
	/// <summary>
	/// Speed label per slot, copied from charaasps; statusdetailset compares it against three fixed
	/// strings to choose a bar fill.
	/// </summary>
	public static string[] asp = new string[3];
	public static string[] intro = new string[3];
	public static int[] job = new int[3];
	public static string[] charaname = new string[3];
	/// <summary>
	/// Computer-side counterparts of the player arrays. They are filled from the roster tables when
	/// a computer match starts, with stats scaled by cpustatusmulti.
	/// </summary>
	public static int[] charanumcpu = new int[3];
	public static int[] hpcpu = new int[3];
	public static int[] mpcpu = new int[3];
	public static int[] atkcpu = new int[3];
	public static int[] mpwcpu = new int[3];
	public static int[] defcpu = new int[3];
	public static int[] bspcpu = new int[3];
	public static int[] needmpcpu = new int[9];
	public static string[] attacknamecpu = new string[9];
	public static string[] magicnamecpu = new string[9];
	public static int[] jobcpu = new int[3];
	public static string[] charanamecpu = new string[3];
	/// <summary>
	/// Loaded from the LEAGUEPOINT preference in Start. Update shows it zero-padded to five digits,
	/// coloured by tier.
	/// </summary>
	public static int lp = 0;
	/// <summary>
	/// Tutorial tab 0 to 2. Left/Right in the tutorial window change it, and settutorial enlarges
	/// the matching tab.
	/// </summary>
	public static int tutorialnum = 0;
	/// <summary>
	/// Set only by setcpudifficulty in this class: 3.0 at level 1, falling to 0.0 at level 5.
	/// </summary>
	public static float cpuwaittime = 1.0f;
	public static string playername = "";
	/// <summary>
	/// These three flags are set together when a window opens. Mode 0 clears all three, mode 1 sets
	/// only offline, mode 3 sets offline and practice, and mode 4 sets offline and tutorial.
	/// </summary>
	public static bool offline = false;
	public static bool practice = false;
	public static bool tutorial = false;
	/// <summary>
	/// Mirrors the SUBWINDOW preference, where 1 means true and 1 is the default. setsubwindow
	/// toggles and saves it.
	/// </summary>
	public static bool subwindow = true;
	public AudioSource secontroller,musiccontroller;
	public AudioClip cursorse,decidese,movese,cancelse,ganse,decidese2;
	/// <summary>
	/// mode is the highlighted menu entry 0 to 7, and windownum is 0 on the menu or mode + 1 inside
	/// an opened entry. buildwindowpos is the team build sub-state and statusdetailnum the status
	/// page 0 to 10. changeorder1, changeorder2 and changecharapos are slot cursors 0 to 2, and
	/// changecharanum is the browsed roster index 0 to 3.
	/// </summary>
	int mode, windownum, teamnum, buildwindowpos, statusdetailnum, changeorder1, changeorder2, changecharapos, changecharanum;
	/// <summary>
	/// 1 when Play is highlighted in a match window, 0 when Back is; Space acts on whichever is
	/// set.
	/// </summary>
	int matchwindowpos = 1;
	/// <summary>
	/// Scroll offset for the bmwaku frames. Update advances it by 50 units per second and pulls it
	/// back by 138 once it passes -22.
	/// </summary>
	float wakupos = -160;
	/// <summary>
	/// Input lockout in seconds. Update subtracts the frame time and every key handler needs it
	/// below zero, so 0.6 or 0.9 ignores keys during a transition. A value of 100 blocks input
	/// until the scene change.
	/// </summary>
	float movebindtime;
	/// <summary>
	/// DOTween moves these sizes, and the end of Update writes them to playtext and backtext.
	/// </summary>
	float playfontsize = 14.0f;
	float backfontsize = 9.0f;
	/// <summary>
	/// Tutorial sub-page. 0 shows the tabs, 1 to 4 step through the info cameras on tab 1, and 1
	/// opens the tips camera on tab 2.
	/// </summary>
	int tutorialwindownum;
	/// <summary>
	/// Tween targets for the tutorial tabs: 250 for the selected tab and 180 for the rest. Update
	/// divides them by 180 to get a scale. They start at 0, so the tabs have zero scale until
	/// settutorial first runs.
	/// </summary>
	float[] tutorialfontsizes = new float[3];
	/// <summary>
	/// Scrolled every frame from wakupos: bmwaku moves along y and the other eight along x.
	/// </summary>
	public GameObject bmwaku,bmwaku2,bmwaku3,bmwaku4,bmwaku5,bmwaku6,bmwaku7,bmwaku8,bmwaku9;
	public GameObject[] tutorials = new GameObject[3];
	public GameObject[] tutorialbacks = new GameObject[3];
	/// <summary>
	/// One background per menu entry, indexed by mode; backsizes holds each background's full size
	/// for restoring it.
	/// </summary>
	public GameObject[] backs = new GameObject[8];
	/// <summary>
	/// Menu tweens target these entries. maintitletexts and maintitletexts2 copy their position,
	/// rotation and font size every frame, so only these transforms and fontsizes need tweening.
	/// </summary>
	public GameObject[] titletexts = new GameObject[8];
	public GameObject[] maintitletexts = new GameObject[8];
	public GameObject[] contenttexts = new GameObject[8];
	public GameObject[] titleposes = new GameObject[8];
	public GameObject lptext,welcomelogo,welcomeback,bereadyback,bereadyforthenext,game,playback,backback,playtext,backtext,lptext2,lptext3,teamback,teamtext,matchingleft,matchingright,mainvirtualcamera,
	matchvirtualcamera,teambuildvirtualcamera,tutorialvirtualcamera,statusinfovirtualcamera,buffinfovirtualcamera,jobinfovirtualcamera,modeinfovirtualcamera,battletipsvirtualcamera,
	statisticsvirtualcamera,optionvirtualcamera,creditvirtualcamera,matchingparent,teamtext2,teamback2,teamtext3,buildinfoback,buildinfotext,buildactionback,buildactiontext,teamnameinput,charachangewindow,
	 changeatkgauge,changeatktext,changempwgauge,changempwtext,changedefgauge,changedeftext,changehpgauge,changehptext,changempgauge,changemptext,changebspgauge,changebsptext,
	 changeaspgauge,changeasptext,changeattacknametext,changemagicnametext,changeattacknamegauge,changemagicnamegauge,changenametext,changejobtext,changewhite1,changewhite2,changewhite3,
	 cannotchangetext,changearrow1,changearrow2,matchtext,totalplaytimetext,
	 playedleaguematchtext,playedcomputermatchtext,leaguewinstext,leaguelosestext,leaguecauseddamagetext,leaguereceiveddamagetext,
	 leagueperfectratetext,leaguewinratetext,leagueloseratetext,league03loseratetext,
	 leagueperfectbar,leaguewinbar,league03losebar,lpbesttext,
	 computerwinstext,computerlosestext,computercauseddamagetext,computerreceiveddamagetext,
	 computerperfectratetext,computerwinratetext,computerloseratetext,computer03loseratetext,
	 computerperfectbar,computerwinbar,computer03losebar,
	 cpulvtext,nameinputfield,setext,bgmtext,subwindowtext,bereadyparent,welcomeparent;
	public GameObject[] statusbars = new GameObject[6];
	public GameObject[] hptexts = new GameObject[6];
	public GameObject[] nametexts = new GameObject[6];
	public GameObject[] jobtexts = new GameObject[6];
	public GameObject[] characterobjects = new GameObject[12];
	public GameObject[] characterobjectslayer400 = new GameObject[12];
	public GameObject[] characters = new GameObject[6];
	public GameObject[] bmoboards = new GameObject[6];
	public GameObject[] statusdetails = new GameObject[9];
	public GameObject[] statusdetailtexts = new GameObject[9];
	public GameObject[] orderchangeobjects = new GameObject[3];
	/// <summary>
	/// Menu-state rotation per entry. The highlighted entry turns to titlerots + 10 degrees and the
	/// opened entry to titlerots2 + 20.
	/// </summary>
	public float[] titlerots = new float[8];
	public GameObject[] charachangevirtualcameras = new GameObject[3];
	public Vector2[] backsizes = new Vector2[8];
	public float[] titlefontsizes = new float[8];
	/// <summary>
	/// Live font size per entry, tweened toward titlefontsizes, titlefontsizes2 or 10. Update
	/// applies it to all three title text sets.
	/// </summary>
	public float[] fontsizes = new float[8];
	/// <summary>
	/// When modechange highlights an entry, a scramble tween types contents[mode] into
	/// contenttexts[mode].
	/// </summary>
	public string[] contents = new string[8];
	/// <summary>
	/// Eight frame pieces each for the welcome and get-ready intros; Start tweens them apart.
	/// </summary>
	public GameObject[] welcomewaku = new GameObject[8];
	public GameObject[] bereadywaku = new GameObject[8];
	public Material lpnormalmaterial,lpspecialmaterial;
	/// <summary>
	/// Copies of the titles whose alpha is set to 1 for the opened entry and to 0 for every other
	/// entry.
	/// </summary>
	public GameObject[] maintitletexts2 = new GameObject[8];
	/// <summary>
	/// Position targets, with titlerots2 and titlefontsizes2, for the title of the opened entry.
	/// </summary>
	public GameObject[] titleposes2 = new GameObject[8];
	public float[] titlerots2 = new float[8];
	public float[] titlefontsizes2 = new float[8];
	/// <summary>
	/// Roster tables indexed by character number, with contents supplied in the Inspector.
	/// teamselect, the computer setup and changecharacterset read them.
	/// </summary>
	public int[] charahps = new int[12];
	public int[] charamps = new int[12];
	public int[] charaatks = new int[12];
	public int[] charampws = new int[12];
	public int[] charadefs = new int[12];
	public int[] charabsps = new int[12];
	public string[] charanames = new string[12];
	/// <summary>
	/// Cost of each character's skills 1, 2 and 3, copied into needmp at 3*slot + 0, 1 and 2.
	/// </summary>
	public int[] charaneedmps1 = new int[12];
	public int[] charaneedmps2 = new int[12];
	public int[] charaneedmps3 = new int[12];
	public int[] charajobs = new int[12];
	public string[] charaattacknames1 = new string[12];
	public string[] charaattacknames2 = new string[12];
	public string[] charaattacknames3 = new string[12];
	public string[] charamagicnames1 = new string[12];
	public string[] charamagicnames2 = new string[12];
	public string[] charamagicnames3 = new string[12];
	[TextArea(1,5)]
	public string[] charaattackintros1 = new string[12];
	[TextArea(1,5)]
	public string[] charaattackintros2 = new string[12];
	[TextArea(1,5)]
	public string[] charaattackintros3 = new string[12];
	[TextArea(1,5)]
	public string[] charamagicintros1 = new string[12];
	[TextArea(1,5)]
	public string[] charamagicintros2 = new string[12];
	[TextArea(1,5)]
	public string[] charamagicintros3 = new string[12];
	/// <summary>
	/// Speed label per character. The bar code recognises three specific strings and leaves the
	/// fill unchanged for any other value.
	/// </summary>
	public string[] charaasps = new string[12];
	[TextArea(1,5)]
	public string[] charaintros = new string[12];
	/// <summary>
	/// The static getters return the arrays themselves, not copies. A reader therefore sees later
	/// writes, such as teamselect refilling the slots or the order swap.
	/// </summary>
	public static int[] getcharanum()
	{
		return charanum;
	}
	public static int[] gethp()
	{
		return hp;
	}
	public static int[] getmp()
	{
		return mp;
	}
	public static int[] getatk()
	{
		return atk;
	}
	public static int[] getmpw()
	{
		return mpw;
	}
	public static int[] getdef()
	{
		return def;
	}
	public static int[] getbsp()
	{
		return bsp;
	}
	
	public static int[] getneedmp()
	{
		return needmp;
	}
	
	public static int[] getjob()
	{
		return job;
	}
	public static string[] getcharaname()
	{
		return charaname;
	}
	public static string[] getattackname()
	{
		return attackname;
	}
	public static string[] getmagicname()
	{
		return magicname;
	}
	/// <summary>
	/// Holds the name stored by setname, or the NAME preference loaded in Start; it is empty if no
	/// name was saved.
	/// </summary>
	public static string getyourname()
	{
		return playername;
	}
	public static bool getoffline()
	{
		return offline;
	}
	public static bool getpractice()
	{
		return practice;
	}
	public static bool gettutorial()
	{
		return tutorial;
	}
	public static bool getsubwindow()
	{
		return subwindow;
	}
	/// <summary>
	/// In this class, the computer-side arrays are written only when a match starts from window 2,
	/// from window 4, or from tutorial tab 0.
	/// </summary>
	public static int[] getcharanumcpu()
	{
		return charanumcpu;
	}
	public static int[] gethpcpu()
	{
		return hpcpu;
	}
	public static int[] getmpcpu()
	{
		return mpcpu;
	}
	public static int[] getatkcpu()
	{
		return atkcpu;
	}
	public static int[] getmpwcpu()
	{
		return mpwcpu;
	}
	public static int[] getdefcpu()
	{
		return defcpu;
	}
	public static int[] getbspcpu()
	{
		return bspcpu;
	}

	public static int[] getneedmpcpu()
	{
		return needmpcpu;
	}
		
	public static int[] getjobcpu()
	{
		return jobcpu;
	}
	public static int gettutorialnum()
	{
		return tutorialnum;
	}
	public static float getcpuwaittime()
	{
		return cpuwaittime;
	}
	public static string[] getcharanamecpu()
	{
		return charanamecpu;
	}
	public static string[] getattacknamecpu()
	{
		return attacknamecpu;
	}
	public static string[] getmagicnamecpu()
	{
		return magicnamecpu;
	}
	public static string[] getattackintro()
	{
		return attackintro;
	}
	
	public static string[] getmagicintro()
	{
		return magicintro;
	}
	
    // Start is called before the first frame update
    void Start()
    {
		// Saved league points and player name, defaulting to 0 and empty.
		lp = PlayerPrefs.GetInt("LEAGUEPOINT",0);
        playername = PlayerPrefs.GetString("NAME","");
		
        // Applies the highlighted look to entry 0 first. With plus 0, mode stays 0.
        modechange(0);

		// Splits the intro frames. Indexes 0, 2, 5 and 7 head to x +340.28 while their get-ready
		// piece rises 60 units. Indexes 1, 3, 4 and 6 head to x -340.28 while their get-ready
		// piece drops 60.
		for(int i = 0;i < 8;++i)
		{
			if(i%2 == 0&&i <= 3 || i%2 == 1&&i >= 4)
			{
				bereadywaku[i].transform.DOLocalMove(new Vector3(340.27692f,bereadywaku[i].transform.localPosition.y + 60.0f,0),1.0f).SetEase(Ease.InSine);
				welcomewaku[i].transform.DOLocalMove(new Vector3(340.27692f,bereadywaku[i].transform.localPosition.y - 60.0f,0),1.0f).SetEase(Ease.InSine);
			}
			else
			{
				bereadywaku[i].transform.DOLocalMove(new Vector3(-340.27692f,bereadywaku[i].transform.localPosition.y - 60.0f,0),1.0f).SetEase(Ease.InSine);
				welcomewaku[i].transform.DOLocalMove(new Vector3(-340.27692f,bereadywaku[i].transform.localPosition.y + 60.0f,0),1.0f).SetEase(Ease.InSine);
			}
		}

		// Only one of the two intro groups stays in view. If getfromop returns true, the get-ready
		// group is pushed to x 100000, far off screen, and removefromop is called. Otherwise the
		// welcome group is pushed away instead.
		if(openingcontroller.getfromop())
		{
			bereadyparent.transform.localPosition = new Vector3(100000.0f,0,0);
			openingcontroller.removefromop();
		}
		else
		{
			welcomeparent.transform.localPosition = new Vector3(100000.0f,0,0);
		}
		
		
		// The intro text slides in and the intro bars resize over one second, easing in.
		bereadyforthenext.transform.DOLocalMoveX(460f,1.0f).SetEase(Ease.InSine);
		game.transform.DOLocalMoveX(-300f,1.0f).SetEase(Ease.InSine);
		bereadyback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0,85.0f),1.0f).SetEase(Ease.InSine);
		welcomeback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0,83.6f),1.0f).SetEase(Ease.InSine);
		welcomelogo.GetComponent<RectTransform>().DOSizeDelta(new Vector2(133.9392f,0),1.0f).SetEase(Ease.InSine);

		// Lifetime league counters are read from preferences with default 0 and written as plain
		// integers.
		playedleaguematchtext.GetComponent<Text>().text = "Played Matches:" + PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH",0).ToString("D");
		leaguewinstext.GetComponent<Text>().text = "Wins:" + PlayerPrefs.GetInt("LEAGUEWIN",0).ToString("D");
		leaguelosestext.GetComponent<Text>().text = "Loses:" + PlayerPrefs.GetInt("LEAGUELOSE",0).ToString("D");
		leaguecauseddamagetext.GetComponent<Text>().text = "Caused Damage:" + PlayerPrefs.GetInt("LEAGUECAUSEDDAMAGE",0).ToString("D");
		leaguereceiveddamagetext.GetComponent<Text>().text = "Received Damage:" + PlayerPrefs.GetInt("LEAGUERECEIVEDDAMAGE",0).ToString("D");
		
		// D5 zero-pads to five digits, so a best of 42 is shown as Best:00042.
		lpbesttext.GetComponent<TextMeshProUGUI>().text = "Best:" + PlayerPrefs.GetInt("BESTLP",0).ToString("D5");
		
		// The rates are skipped when no league match is recorded, which avoids dividing by zero;
		// the rate texts and bars then keep their scene values.
		if(PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH",0) != 0)
		{
			// 100 times the count is integer arithmetic done before the float division. For
			// example, 3 wins in 8 matches gives 300 / 8.0 = 37.5, shown as 37.5% with a bar fill
			// of 0.375.
			float winrate = 100*PlayerPrefs.GetInt("LEAGUEWIN",0)/(float)PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH",0);
			float loserate = 100*PlayerPrefs.GetInt("LEAGUELOSE",0)/(float)PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH",0);
			float perfectrate = 100*PlayerPrefs.GetInt("LEAGUEPERFECT",0)/(float)PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH",0);
			float leguelose03rate = 100*PlayerPrefs.GetInt("LEAGUE03LOSE",0)/(float)PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH",0);
			leaguewinratetext.GetComponent<TextMeshProUGUI>().text = winrate.ToString("F1") + "%";
		leagueloseratetext.GetComponent<TextMeshProUGUI>().text  = loserate.ToString("F1") + "%";
		leagueperfectratetext.GetComponent<TextMeshProUGUI>().text  = perfectrate.ToString("F1") + "%";
		league03loseratetext.GetComponent<TextMeshProUGUI>().text  = leguelose03rate.ToString("F1") + "%";
		leaguewinbar.GetComponent<Image>().fillAmount = winrate/100.0f;
		leagueperfectbar.GetComponent<Image>().fillAmount = perfectrate/100.0f;
		league03losebar.GetComponent<Image>().fillAmount = leguelose03rate/100.0f;
		}
		
		// Both volumes default to 0.5 when no preference exists, and the same values drive the
		// labels and the AudioSources.
		bgmtext.GetComponent<Text>().text = PlayerPrefs.GetFloat("BGMVOLUME",0.5f).ToString("F1");
		setext.GetComponent<Text>().text = PlayerPrefs.GetFloat("SEVOLUME",0.5f).ToString("F1");
		nameinputfield.GetComponent<InputField>().text = PlayerPrefs.GetString("NAME","");
		
		musiccontroller.volume = PlayerPrefs.GetFloat("BGMVOLUME",0.5f);
		secontroller.volume = PlayerPrefs.GetFloat("SEVOLUME",0.5f);

		// Defaults to 1, so the sub-window starts on for a new save.
		if(PlayerPrefs.GetInt("SUBWINDOW",1) == 1)
		{
			subwindow = true;
			subwindowtext.GetComponent<Text>().text = "ON";
		}
		else
		{
			subwindow = false;
			subwindowtext.GetComponent<Text>().text = "OFF";
		}
		// Sets cpustatusmulti, cpuwaittime and the computer statistics for the current cpulevel.
		setcpudifficulty();

		// Loads team 0, the default of teamnum, with the cover effect. Its data lands after the
		// 0.3 s delay inside teamselect.
		teamselect(teamnum,true);
    }

    // Update is called once per frame
    void Update()
    {
		
		// Counts the lockout down every frame, including below zero.
		movebindtime -= Time.deltaTime;
		// Top-level menu. Left/Down move the highlight down the list (mode + 1) and Right/Up move
		// it up, within 0..7.
		if(windownum == 0)
		{
			if(mode < 7 && (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow)) && movebindtime < 0)
			{
				modechange(1);
				secontroller.PlayOneShot(cursorse);
			}
			else if(mode > 0 && (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow)) && movebindtime < 0)
			{
				modechange(-1);
				secontroller.PlayOneShot(cursorse);
			}
			
			// Opening an entry sets windownum to mode + 1, so entries 0 to 7 open windows 1 to 8.
			if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0)
			{
				secontroller.PlayOneShot(decidese);
				
				// The background first grows to 400 x 1000 over 0.3 s; the delayed call below then
				// collapses it to height 0.
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(new Vector2(400,1000),0.3f);
				
				windownum = mode + 1;
				
				// Every other title slides to x -200 and down by 22.040873. Closing a window moves
				// them back up by the same 22.040873, so the two offsets must stay equal.
				for(int i = 0;i < 8;++i)
				{
					if(i != mode)
					{
						titletexts[i].transform.DOLocalMove(new Vector3(-200f,titletexts[i].transform.localPosition.y - 22.040873f,0),0.3f);
						maintitletexts2[i].GetComponent<TextMeshProUGUI>().color = new Color(0.5764706f,0.5764706f,0.5764706f,0.0f);
					}
					else
					{
						maintitletexts2[i].GetComponent<TextMeshProUGUI>().color = new Color(0.5764706f,0.5764706f,0.5764706f,1.0f);
					}
				}
				// The 0.9 s lockout covers the 0.3 s delay plus the 0.6 s title move. The window
				// blocks for windows 5 to 8 are separate ifs that run in this same frame, and the
				// lockout also stops them from acting on this Space press.
				movebindtime = 0.9f;
				
				// The closure reads the mode field when it fires. mode cannot have changed by
				// then, because the menu handlers run only while windownum is 0. The true argument
				// makes the delay ignore Time.timeScale.
				DOVirtual.DelayedCall(0.3f,()=>{
					backs[mode].GetComponent<RectTransform>().DOSizeDelta(new Vector2(400,0),0.4f).SetEase(Ease.InSine);
					titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots2[mode] + 20.0f),0.6f,RotateMode.Fast);
					titletexts[mode].transform.DOLocalMove(titleposes2[mode].transform.localPosition,0.6f,false);
					DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes2[mode], 0.6f);
				},true);
				
				// Per-window setup. Each case raises its own camera to priority 11 after 0.3 s.
				// The match-style windows also reset the Play/Back pair to Play after 0.6 s and
				// set the match flags.
				switch(mode)
				{
					case 0:
						// The instruction text is written at once; the camera switch waits for the
						// title animation.
						matchtext.GetComponent<Text>().text = "十字&スペースキー・選択\nADキー・チーム選択";
						DOVirtual.DelayedCall(0.3f,()=>{
							matchvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
							secontroller.PlayOneShot(movese);
						},true);
						DOVirtual.DelayedCall(0.6f,()=>{
							backback.transform.DOLocalMoveX(-137.0f,0.15f);
							playback.transform.DOLocalMoveX(-129.0f,0.15f);
							matchwindowpos = 1;
							DOTween.To(()=>playfontsize, (n) => playfontsize = n, 19.0f, 0.15f);
							DOTween.To(()=>backfontsize, (n) => backfontsize = n, 9.0f, 0.15f);
							backback.GetComponent<Image>().DOColor(new Color(0.9f,0.9f,1.0f),0.15f);
							playback.GetComponent<Image>().DOColor(new Color(1.0f,0.8f,0.5f),0.15f);
						},true);
						offline = false;
						practice = false;
						tutorial = false;
					break;
					case 1:
						// Refreshes the computer label and the per-level statistics before the
						// window appears.
						setcpudifficulty();
						matchtext.GetComponent<Text>().text = "十字&スペースキー・選択\nADキー・チーム選択\nCVキー・CPUの強さ選択(ステータスも変動します)";
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							matchvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
						},true);
						DOVirtual.DelayedCall(0.6f,()=>{
							backback.transform.DOLocalMoveX(-137.0f,0.15f);
							playback.transform.DOLocalMoveX(-129.0f,0.15f);
							matchwindowpos = 1;
							DOTween.To(()=>playfontsize, (n) => playfontsize = n, 19.0f, 0.15f);
							DOTween.To(()=>backfontsize, (n) => backfontsize = n, 9.0f, 0.15f);
							backback.GetComponent<Image>().DOColor(new Color(0.9f,0.9f,1.0f),0.15f);
							playback.GetComponent<Image>().DOColor(new Color(1.0f,0.8f,0.5f),0.15f);
						},true);
						offline = true;
						practice = false;
						tutorial = false;
					break;
					case 2:
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							teambuildvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
						},true);
						DOVirtual.DelayedCall(0.6f,()=>{
							// DOText with ScrambleMode.All reveals the prompt over 0.5 s, showing
							// random characters where the text is not yet revealed.
							buildinfotext.GetComponent<Text>().DOText("編集するチームを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
							buildactiontext.GetComponent<Text>().DOText("左右キー・チーム変更／上キー・決定／下キー・戻る／スペースキー・チーム名変更",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
						},true);
					break;
					case 3:
						matchtext.GetComponent<Text>().text = "十字&スペースキー・選択\nADキー・チーム選択";
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							matchvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
							
						},true);
						DOVirtual.DelayedCall(0.6f,()=>{
							backback.transform.DOLocalMoveX(-137.0f,0.15f);
							playback.transform.DOLocalMoveX(-129.0f,0.15f);
							matchwindowpos = 1;
							DOTween.To(()=>playfontsize, (n) => playfontsize = n, 19.0f, 0.15f);
							DOTween.To(()=>backfontsize, (n) => backfontsize = n, 9.0f, 0.15f);
							backback.GetComponent<Image>().DOColor(new Color(0.9f,0.9f,1.0f),0.15f);
							playback.GetComponent<Image>().DOColor(new Color(1.0f,0.8f,0.5f),0.15f);
						},true);
						offline = true;
						practice = true;
						tutorial = false;
					break;
					case 4:
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
						},true);
						DOVirtual.DelayedCall(0.6f,()=>{
							backback.transform.DOLocalMoveX(-137.0f,0.15f);
							playback.transform.DOLocalMoveX(-129.0f,0.15f);
							matchwindowpos = 1;
							DOTween.To(()=>playfontsize, (n) => playfontsize = n, 19.0f, 0.15f);
							DOTween.To(()=>backfontsize, (n) => backfontsize = n, 9.0f, 0.15f);
							backback.GetComponent<Image>().DOColor(new Color(0.9f,0.9f,1.0f),0.15f);
							playback.GetComponent<Image>().DOColor(new Color(1.0f,0.8f,0.5f),0.15f);
						},true);
						// Tab 0 is selected again every time the tutorial opens, and settutorial
						// enlarges it.
						tutorialnum = 0;
						offline = true;
						practice = false;
						tutorial = true;
						settutorial();
					break;
					case 5:
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							statisticsvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
						},true);
					break;
					case 6:
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							optionvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
						},true);
					break;
					case 7:
						DOVirtual.DelayedCall(0.3f,()=>{
							secontroller.PlayOneShot(movese);
							creditvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
						},true);
					break;
				}
			}
		}
		else if(windownum == 1 || windownum == 2 || windownum == 4)//マッチウィンドウ
		{
			// Right/Up selects Play: Play's font grows to 19, Back's shrinks to 9, and both panels
			// slide and recolour. Left/Down does the reverse with sizes 14 and 13.
			if((Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow)) && movebindtime < 0 && matchwindowpos == 0)
			{
				secontroller.PlayOneShot(cursorse);
				matchwindowpos = 1;
				DOTween.To(()=>playfontsize, (n) => playfontsize = n, 19.0f, 0.15f);
				DOTween.To(()=>backfontsize, (n) => backfontsize = n, 9.0f, 0.15f);
				backback.transform.DOLocalMoveX(-137.0f,0.15f);
				playback.transform.DOLocalMoveX(-129.0f,0.15f);
				backback.GetComponent<Image>().DOColor(new Color(0.9f,0.9f,1.0f),0.15f);
				playback.GetComponent<Image>().DOColor(new Color(1.0f,0.8f,0.5f),0.15f);
			}
			else if((Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow)) && movebindtime < 0 && matchwindowpos == 1)
			{
				secontroller.PlayOneShot(cursorse);
				matchwindowpos = 0;
				DOTween.To(()=>playfontsize, (n) => playfontsize = n, 14.0f, 0.15f);
				DOTween.To(()=>backfontsize, (n) => backfontsize = n, 13.0f, 0.15f);
				backback.transform.DOLocalMoveX(-151.0f,0.15f);
				playback.transform.DOLocalMoveX(-115.0f,0.15f);
				backback.GetComponent<Image>().DOColor(new Color(0.6f,0.6f,1.0f),0.15f);
				playback.GetComponent<Image>().DOColor(new Color(1.0f,1.0f,0.9f),0.15f);
			}
			// A and D switch teams. A stops at team 0; D has no upper bound in this code. Each
			// team number reads its own T<n> preference keys and falls back to default slots and a
			// default name.
			if(Input.GetKeyDown(KeyCode.A) && movebindtime < 0 && teamnum > 0)
			{
				secontroller.PlayOneShot(cursorse);
				teamnum--;
				teamselect(teamnum,true);
			}
			else if(Input.GetKeyDown(KeyCode.D) && movebindtime < 0)
			{
				secontroller.PlayOneShot(cursorse);
				teamnum++;
				teamselect(teamnum,true);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && matchwindowpos == 0)
			{
				secontroller.PlayOneShot(cancelse);
				movebindtime = 0.6f;
				
				windownum = 0;
				
				backback.transform.DOLocalMoveX(-115.0f,0.3f);
				playback.transform.DOLocalMoveX(-71.0f,0.3f);
				// Dropping this window's camera to 9 hands the view back; the main camera's
				// priority is never changed in this class.
				matchvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.3f);
				titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode]+10.0f),0.6f,RotateMode.Fast).SetEase(Ease.InSine);
				titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.6f,false).SetEase(Ease.InSine);
				DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.6f).SetEase(Ease.InSine);
				
				// After the chosen title starts moving back, the others slide to x -75 and up by
				// 22.040873, undoing the offset applied when the window opened.
				DOVirtual.DelayedCall(0.3f,()=>{
					for(int i = 0;i < 8;++i)
					{
						if(i != mode)
						{
							titletexts[i].transform.DOLocalMoveX(-75.0f,0.3f);
							titletexts[i].transform.DOLocalMoveY(titletexts[i].transform.localPosition.y + 22.040873f,0.3f);
						}
					}
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && matchwindowpos == 1)
			{
				musiccontroller.DOFade(0.0f,1.0f).SetEase(Ease.Linear);
				
				secontroller.PlayOneShot(movese);
				
				// A computer match draws three distinct roster indexes and builds each computer
				// slot from the roster tables.
				if(windownum == 2)//CPU戦
				{
					setenemy();
					for(int i = 0;i < 3;++i)
					{
						// Integer scaling in tenths. HP 500 at level 4 (multiplier 11) gives 500 *
						// 11 / 10 = 550. ATK 37 at level 2 (multiplier 9) gives 333 / 10 = 33,
						// with the remainder dropped.
						hpcpu[i] = charahps[charanumcpu[i]] * cpustatusmulti / 10;
						mpcpu[i] = charamps[charanumcpu[i]] * cpustatusmulti / 10;
						atkcpu[i] = charaatks[charanumcpu[i]] * cpustatusmulti / 10;
						mpwcpu[i] = charampws[charanumcpu[i]] * cpustatusmulti / 10;
						defcpu[i] = charadefs[charanumcpu[i]] * cpustatusmulti / 10;
						bspcpu[i] = charabsps[charanumcpu[i]] * cpustatusmulti / 10;
						charanamecpu[i] = charanames[charanumcpu[i]];
						jobcpu[i] = charajobs[charanumcpu[i]];
						// Skill k of computer slot i goes to index 3*i + k, matching the player
						// layout. Skill costs and names are copied unscaled.
						needmpcpu[3*i] = charaneedmps1[charanumcpu[i]];
						attacknamecpu[3*i] = charaattacknames1[charanumcpu[i]];
						needmpcpu[3*i + 1] = charaneedmps2[charanumcpu[i]];
						attacknamecpu[3*i + 1] = charaattacknames2[charanumcpu[i]];
						needmpcpu[3*i + 2] = charaneedmps3[charanumcpu[i]];
						attacknamecpu[3*i + 2] = charaattacknames3[charanumcpu[i]];
						
						magicnamecpu[3*i] = charamagicnames1[charanumcpu[i]];
						magicnamecpu[3*i + 1] = charamagicnames2[charanumcpu[i]];
						magicnamecpu[3*i + 2] = charamagicnames3[charanumcpu[i]];
							
					}
				}
				// Window 4 (practice, mode 3) overwrites only computer slot 0, with roster number
				// 12, a very large HP, 1 MP, DEF 50 and a fixed name. Slots 1 and 2 keep their
				// earlier values.
				if(windownum == 4)
				{
					charanumcpu[0] = 12;
					hpcpu[0] = 9999999;
					mpcpu[0] = 1;
					defcpu[0] = 50;
					charanamecpu[0] = "ロボかかし";
				}
				if(windownum == 5)
				{
					charanumcpu[0] = 12;
					hpcpu[0] = 9999;
					mpcpu[0] = 1;
					defcpu[0] = 50;
					charanamecpu[0] = "ロボかかし";
				}
				// The 100 s lockout blocks every key handler until the scene changes at 1.5 s.
				movebindtime = 100.0f;
				// The panels meet at x 0 in 0.1 s; then the parent shakes for 0.5 s while the
				// impact sound plays.
				matchingleft.transform.DOLocalMoveX(0.0f,0.1f).SetEase(Ease.Linear);
				matchingright.transform.DOLocalMoveX(0.0f,0.1f).SetEase(Ease.Linear);
				DOVirtual.DelayedCall(0.1f,()=>{
					matchingparent.transform.DOShakePosition(0.5f,1.0f,30,90.0f);
					secontroller.PlayOneShot(ganse);
				},true);
				DOVirtual.DelayedCall(1.5f,()=>{
					SceneManager.LoadScene("gamescene");
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.C) && movebindtime < 0 && cpulevel > 1 && windownum == 2)
			{
				secontroller.PlayOneShot(cursorse);
				--cpulevel;
				setcpudifficulty();
			}
			else if(Input.GetKeyDown(KeyCode.V) && movebindtime < 0 && cpulevel < 5 && windownum == 2)
			{
				secontroller.PlayOneShot(cursorse);
				++cpulevel;
				setcpudifficulty();
			}
		}
		else if(windownum == 3)//チームビルドウィンドウ
		{
			if(Input.GetKeyDown(KeyCode.C) && movebindtime < 0)
			{
				secontroller.PlayOneShot(cursorse);
				statusdetailset(-1);
			}
			
			if(Input.GetKeyDown(KeyCode.V) && movebindtime < 0)
			{
				secontroller.PlayOneShot(cursorse);
				statusdetailset(1);
			}
			
			// Left/Right change the team only from sub-state 0, and Left stops at team 0.
			if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && teamnum > 0 && buildwindowpos == 0)
			{
				secontroller.PlayOneShot(cursorse);
				teamnum--;
				teamselect(teamnum,true);
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && buildwindowpos == 0)
			{
				secontroller.PlayOneShot(cursorse);
				teamnum++;
				teamselect(teamnum,true);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 0)
			{
				secontroller.PlayOneShot(cancelse);
				movebindtime = 0.6f;
				
				windownum = 0;
				
				teambuildvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.3f);
				titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode]+10.0f),0.6f,RotateMode.Fast).SetEase(Ease.InSine);
				titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.6f,false).SetEase(Ease.InSine);
				DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.6f).SetEase(Ease.InSine);
				
				DOVirtual.DelayedCall(0.3f,()=>{
					for(int i = 0;i < 8;++i)
					{
						if(i != mode)
						{
							titletexts[i].transform.DOLocalMoveX(-75.0f,0.3f);
							titletexts[i].transform.DOLocalMoveY(titletexts[i].transform.localPosition.y + 22.040873f,0.3f);
						}
					}
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && buildwindowpos == 0)
			{
				secontroller.PlayOneShot(decidese2);
				
				teamnameinput.GetComponent<InputField>().Select();
				buildwindowpos = 1;
				
				buildinfoback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3000,350),0.2f);
				buildinfotext.GetComponent<Text>().DOText("チーム名を入力してください／エンターキー・決定／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				DOVirtual.DelayedCall(0.1f,()=>{
					secontroller.PlayOneShot(movese);
					teamnameinput.transform.DOLocalMove(new Vector3(-191.0f,-345.0f,0),0.3f);
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 1)
			{
				secontroller.PlayOneShot(cancelse);
				
				teamnameinput.GetComponent<InputField>().text = "";
				EventSystem.current.SetSelectedGameObject(null);
				buildwindowpos = 0;
				
				teamnameinput.transform.DOLocalMove(new Vector3(-298.0f,-540.0f,0),0.2f);
				DOVirtual.DelayedCall(0.1f,()=>{
					buildinfoback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1443,80),0.2f);
					buildinfotext.GetComponent<Text>().DOText("編集するチームを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
					buildactiontext.GetComponent<Text>().DOText("左右キー・チーム変更／上キー・決定／下キー・戻る／スペースキー・チーム名変更",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow) && movebindtime < 0 && buildwindowpos == 0)
			{
				secontroller.PlayOneShot(decidese2);
				buildwindowpos = 2;
				buildinfotext.GetComponent<Text>().DOText("編集内容を選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左キー・キャラ変更／右キー・順番変更／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && buildwindowpos == 2)
			{
				secontroller.PlayOneShot(decidese2);
				changearrow1.transform.DOScale(new Vector3(0.3f,0.3f,1.0f),0.3f);
				changecharapos = 0;
				changearrow1.transform.DOMove(new Vector3(-12.5f,-20.0f,0.0f),0.3f);
				buildwindowpos = 6;
				buildinfotext.GetComponent<Text>().DOText("変更したいキャラを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左右キー・選択／スペースキー・決定／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && buildwindowpos == 2)
			{
				secontroller.PlayOneShot(decidese2);
				changearrow1.transform.DOScale(new Vector3(0.3f,0.3f,1.0f),0.3f);
				changeorder1 = 0;
				changearrow1.transform.DOMove(new Vector3(-12.5f,-20.0f,0.0f),0.3f);
				buildwindowpos = 3;
				buildinfotext.GetComponent<Text>().DOText("順番変更したいキャラ１人目を選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左右キー・選択／スペースキー・決定／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 2)
			{
				secontroller.PlayOneShot(cancelse);
				buildwindowpos = 0;
				buildinfotext.GetComponent<Text>().DOText("編集するチームを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左右キー・チーム変更／上キー・決定／下キー・戻る／スペースキー・チーム名変更",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && buildwindowpos == 3&&changeorder1>0)
			{
				secontroller.PlayOneShot(cursorse);
				changeorder(1,-1);
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && buildwindowpos == 3 && changeorder1 < 2)
			{
				secontroller.PlayOneShot(cursorse);
				changeorder(1,1);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && buildwindowpos == 3)
			{
				secontroller.PlayOneShot(decidese2);
				buildwindowpos = 4;
				if(changeorder1 == 0)
				{
					changearrow2.transform.DOScale(new Vector3(0.3f,0.3f,1.0f),0.3f);
					changeorder2 = 1;
					changearrow2.transform.DOMove(new Vector3(-14.0f,-23.5f,0.0f),0.3f);
				}
				else
				{
					changearrow2.transform.DOScale(new Vector3(0.3f,0.3f,1.0f),0.3f);
					changeorder2 = 0;
					changearrow2.transform.DOMove(new Vector3(-12.5f,-20.0f,0.0f),0.3f);
				}
				buildinfotext.GetComponent<Text>().DOText("順番変更したいキャラ２人目を選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左右キー・選択／スペースキー・決定／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 3)
			{
				changearrow1.transform.DOScale(new Vector3(0,0,1.0f),0.3f);
				secontroller.PlayOneShot(cancelse);
				buildwindowpos = 2;
				buildinfotext.GetComponent<Text>().DOText("編集内容を選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左キー・キャラ変更／右キー・順番変更／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && buildwindowpos == 4&&changeorder2>0)
			{
				secontroller.PlayOneShot(cursorse);
				changeorder(2,-1);
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && buildwindowpos == 4 && changeorder2 < 2)
			{
				secontroller.PlayOneShot(cursorse);
				changeorder(2,1);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && buildwindowpos == 4)
			{
				secontroller.PlayOneShot(decidese);
				buildwindowpos = 5;
				orderchangeobjects[changeorder1].GetComponent<RectTransform>().DOSizeDelta(new Vector2(500,2690),0.3f);
				orderchangeobjects[changeorder2].GetComponent<RectTransform>().DOSizeDelta(new Vector2(500,2690),0.3f);
				changearrow2.transform.DOScale(new Vector3(0,0,1.0f),0.3f);
				changearrow1.transform.DOScale(new Vector3(0,0,1.0f),0.3f);
				// Only charanum is swapped now. The stats and names follow when teamselect reloads
				// the team 0.6 s later.
				int tmp = charanum[changeorder1];
				charanum[changeorder1] = charanum[changeorder2];
				charanum[changeorder2] = tmp;
				DOVirtual.DelayedCall(0.6f,()=>{
					secontroller.PlayOneShot(movese);
					// Saves both slots under keys of the form T<team>NUMBER<slot>; for example,
					// team 0 slot 2 writes T0NUMBER2. The team is then reloaded without the cover
					// effect, so the boards and arrays match the new order.
					PlayerPrefs.SetInt("T" + teamnum.ToString("D") + "NUMBER" + changeorder1.ToString("D"),charanum[changeorder1]);
					PlayerPrefs.SetInt("T" + teamnum.ToString("D") + "NUMBER" + changeorder2.ToString("D"),charanum[changeorder2]);
					orderchangeobjects[changeorder1].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0,2690),0.3f).SetEase(Ease.InSine);
					orderchangeobjects[changeorder2].GetComponent<RectTransform>().DOSizeDelta(new Vector2(0,2690),0.3f).SetEase(Ease.InSine);
					teamselect(teamnum,false);
				},true);
				// Returns to the team list once both swap panels have closed.
				DOVirtual.DelayedCall(0.9f,()=>{
					buildwindowpos = 0;
					buildinfotext.GetComponent<Text>().DOText("編集するチームを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
					buildactiontext.GetComponent<Text>().DOText("左右キー・チーム変更／上キー・決定／下キー・戻る／スペースキー・チーム名変更",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 4)
			{
				secontroller.PlayOneShot(cancelse);
				changearrow2.transform.DOScale(new Vector3(0,0,1.0f),0.3f);
				buildwindowpos = 3;
				buildinfotext.GetComponent<Text>().DOText("順番変更したいキャラ１人目を選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左右キー・選択／スペースキー・決定／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && buildwindowpos == 6&&changecharapos>0)
			{
				secontroller.PlayOneShot(cursorse);
				changecharapos--;
				changearrow1.transform.DOMove(new Vector3(-12.5f-1.5f*changecharapos,-20.0f-3.5f*changecharapos,0.0f),0.3f);
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && buildwindowpos == 6 && changecharapos < 2)
			{
				secontroller.PlayOneShot(cursorse);
				changecharapos++;
				changearrow1.transform.DOMove(new Vector3(-12.5f-1.5f*changecharapos,-20.0f-3.5f*changecharapos,0.0f),0.3f);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 6)
			{
				secontroller.PlayOneShot(cancelse);
				changearrow1.transform.DOScale(new Vector3(0,0,1.0f),0.3f);
				buildwindowpos = 2;
				buildinfotext.GetComponent<Text>().DOText("編集内容を選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左キー・キャラ変更／右キー・順番変更／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && buildwindowpos == 6)
			{
				secontroller.PlayOneShot(decidese2);
				buildwindowpos = 7;
				teambuildvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				charachangevirtualcameras[changecharapos].GetComponent<CinemachineVirtualCamera>().Priority = 11;
				charachangewindow.transform.DOScaleX(1,0.3f);
				// changecharacterset(0) redraws the entry browsed last, because changecharanum is
				// not reset between visits.
				DOVirtual.DelayedCall(0.3f,()=>{
					secontroller.PlayOneShot(movese);
					bmoboards[6].transform.DOLocalMove(new Vector3(4,-2,10),0.3f);
					changecharacterset(0);
					buildwindowpos = 8;
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && buildwindowpos == 8 && changecharanum < 3)
			{
				secontroller.PlayOneShot(cursorse);
				changewhite3.GetComponent<RectTransform>().DOSizeDelta(new Vector2(300,675.78f),0.15f);
				DOVirtual.DelayedCall(0.3f,()=>{
					secontroller.PlayOneShot(movese);
					changecharacterset(1);
					changewhite3.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0.0f,675.78f),0.3f).SetEase(Ease.InSine);
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && buildwindowpos == 8&&changecharanum > 0)
			{
				secontroller.PlayOneShot(cursorse);
				changewhite3.GetComponent<RectTransform>().DOSizeDelta(new Vector2(300,675.78f),0.15f);
				DOVirtual.DelayedCall(0.3f,()=>{
					secontroller.PlayOneShot(movese);
					changecharacterset(-1);
					changewhite3.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0.0f,675.78f),0.3f).SetEase(Ease.InSine);
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && buildwindowpos == 8)
			{
				secontroller.PlayOneShot(cancelse);
				buildwindowpos = 7;
				teambuildvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
				charachangevirtualcameras[changecharapos].GetComponent<CinemachineVirtualCamera>().Priority = 9;
				
				bmoboards[6].transform.DOLocalMove(new Vector3(12,-15,10),0.3f).SetEase(Ease.InSine);
				DOVirtual.DelayedCall(0.3f,()=>{
					charachangewindow.transform.DOScaleX(0,0.3f);
					buildwindowpos = 6;
					changeatktext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changeatkgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changempwtext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changempwgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changedeftext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changedefgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changehptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changehpgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changemptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changempgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changeasptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changeaspgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changebsptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changebspgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changeattacknamegauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changemagicnamegauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changeattacknametext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changemagicnametext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changenametext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changejobtext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					buildinfotext.GetComponent<Text>().DOText("変更したいキャラを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
					buildactiontext.GetComponent<Text>().DOText("左右キー・選択／スペースキー・決定／下キー・戻る",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && buildwindowpos == 8)
			{
				secontroller.PlayOneShot(decidese);
				bmoboards[6].transform.DOLocalMove(new Vector3(12,-15,10),0.3f).SetEase(Ease.InSine);
				buildwindowpos = 9;
				changewhite2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(300,675.78f),0.15f);
				PlayerPrefs.SetInt("T" + teamnum.ToString("D") + "NUMBER" + changecharapos.ToString("D"),changecharanum);
				DOVirtual.DelayedCall(0.3f,()=>{
					teamselect(teamnum,false);
					changewhite2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0.0f,675.78f),0.3f).SetEase(Ease.InSine);
				},true);
				DOVirtual.DelayedCall(0.6f,()=>{
					secontroller.PlayOneShot(movese);
					teambuildvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					charachangevirtualcameras[changecharapos].GetComponent<CinemachineVirtualCamera>().Priority = 9;
				},true);
				DOVirtual.DelayedCall(0.9f,()=>{
					charachangewindow.transform.DOScaleX(0,0.3f).SetEase(Ease.InSine);
					changeatktext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changeatkgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changempwtext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changempwgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changedeftext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changedefgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changehptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changehpgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changemptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changempgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changeasptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changeaspgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changebsptext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					changebspgauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changeattacknamegauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changemagicnamegauge.GetComponent<Image>().DOFillAmount(0,0.3f);
					changeattacknametext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changemagicnametext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changenametext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changejobtext.GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.All);
					changearrow1.transform.DOScale(new Vector3(0,0,1.0f),0.3f);
					buildwindowpos = 0;
					buildinfotext.GetComponent<Text>().DOText("編集するチームを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
					buildactiontext.GetComponent<Text>().DOText("左右キー・チーム変更／上キー・決定／下キー・戻る／スペースキー・チーム名変更",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				},true);
			}
		}
		// Tutorial window, reached by opening entry 4. Its handlers are separate ifs, so their
		// order matters. The exit on Down requires sub-page 0 and is checked before the info-page
		// Down, so a Down that leaves an info page does not also close the window.
		if(windownum == 5)
		{
			for(int i = 0;i < 3;++i)
			{
				// Scale = size / 180, so the selected tab at 250 is about 1.39 and the others are
				// 1.
				tutorials[i].transform.localScale = new Vector3(tutorialfontsizes[i]/180.0f,tutorialfontsizes[i]/180.0f,1.0f);
			}
			// Switching tabs collapses the current tab's background to height 0 before settutorial
			// grows the new one.
			if(Input.GetKeyDown(KeyCode.RightArrow) && tutorialnum < 2 && movebindtime < 0 && tutorialwindownum == 0)
			{
				secontroller.PlayOneShot(cursorse);
				tutorialbacks[tutorialnum].GetComponent<RectTransform>().DOSizeDelta(new Vector2(2150.0f,0),0.3f);
				tutorialnum++;
				settutorial();
			}
			if(Input.GetKeyDown(KeyCode.LeftArrow) && tutorialnum > 0 && movebindtime < 0 && tutorialwindownum == 0)
			{
				secontroller.PlayOneShot(cursorse);
				tutorialbacks[tutorialnum].GetComponent<RectTransform>().DOSizeDelta(new Vector2(2150.0f,0),0.3f);
				tutorialnum--;
				settutorial();
			}
			
			// Down on the tab list closes the window back to the menu, as the other windows do.
			if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && tutorialwindownum == 0)
			{
				secontroller.PlayOneShot(cancelse);
				tutorialbacks[tutorialnum].GetComponent<RectTransform>().DOSizeDelta(new Vector2(2150.0f,0),0.3f);
				movebindtime = 0.6f;
				
				windownum = 0;
				
				tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.3f);
				titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode]+10.0f),0.6f,RotateMode.Fast).SetEase(Ease.InSine);
				titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.6f,false).SetEase(Ease.InSine);
				DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.6f).SetEase(Ease.InSine);
				
				DOVirtual.DelayedCall(0.3f,()=>{
					for(int i = 0;i < 8;++i)
					{
						if(i != mode)
						{
							titletexts[i].transform.DOLocalMoveX(-75.0f,0.3f);
							titletexts[i].transform.DOLocalMoveY(titletexts[i].transform.localPosition.y + 22.040873f,0.3f);
						}
					}
				},true);
			}
			// Space on tab 0 starts a practice battle. Computer slot 0 becomes roster number 12
			// with 9999 HP. At 1.0 s, teamselect loads the fixed tutorial lineup 0, 1, 2 into the
			// player arrays, before gamescene loads at 1.5 s.
			if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && tutorialnum == 0)
			{
				musiccontroller.DOFade(0.0f,1.0f).SetEase(Ease.Linear);
				
				secontroller.PlayOneShot(movese);
				
				charanumcpu[0] = 12;
				hpcpu[0] = 9999;
				mpcpu[0] = 1;
				defcpu[0] = 50;
				charanamecpu[0] = "ロボかかし";
				movebindtime = 100.0f;
				matchingleft.transform.DOLocalMoveX(0.0f,0.1f).SetEase(Ease.Linear);
				matchingright.transform.DOLocalMoveX(0.0f,0.1f).SetEase(Ease.Linear);
				
				DOVirtual.DelayedCall(1.0f,()=>{
					teamselect(teamnum,false,true,0);
				},true);
				
				DOVirtual.DelayedCall(0.1f,()=>{
					secontroller.PlayOneShot(ganse);
					matchingparent.transform.DOShakePosition(0.5f,1.0f,30,90.0f);
				},true);
				DOVirtual.DelayedCall(1.5f,()=>{
					SceneManager.LoadScene("gamescene");
				},true);
			}
			
			// Space on tab 1 opens info page 1 by handing priority from the tutorial camera to the
			// status camera.
			if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && tutorialnum == 1 && tutorialwindownum == 0)
			{
				secontroller.PlayOneShot(decidese2);
				tutorialwindownum++;
				tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				statusinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
			}
			// Up steps through pages 2, 3 and 4, each handing priority 11 to the next camera. A
			// fifth press wraps to 0 and returns to the tutorial camera.
			if(Input.GetKeyDown(KeyCode.UpArrow) && movebindtime < 0 && tutorialnum == 1 && tutorialwindownum >= 1)
			{
				secontroller.PlayOneShot(cursorse);
				tutorialwindownum++;
				switch(tutorialwindownum)
				{
					case 2:
					buffinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					statusinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					break;
					case 3:
					buffinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					jobinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					break;
					case 4:
					jobinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					modeinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					break;
					case 5:
					tutorialwindownum = 0;
					tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					modeinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					break;
				}
			}
			// Down walks back one page, and reaching 0 restores the tutorial camera.
			if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && tutorialnum == 1 && tutorialwindownum >= 1)
			{
				secontroller.PlayOneShot(cancelse);
				tutorialwindownum--;
				switch(tutorialwindownum)
				{
					case 1:
					buffinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					statusinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					break;
					case 2:
					buffinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					jobinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					break;
					case 3:
					jobinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					modeinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					break;
					case 0:
					tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
					statusinfovirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
					break;
				}
			}
			// Tab 2 has a single tips page, opened with Space and closed with Down.
			if(Input.GetKeyDown(KeyCode.Space) && movebindtime < 0 && tutorialnum == 2 && tutorialwindownum == 0)
			{
				secontroller.PlayOneShot(cursorse);
				tutorialwindownum = 1;
				tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				battletipsvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
			}
			if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0 && tutorialnum == 2 && tutorialwindownum == 1)
			{
				secontroller.PlayOneShot(cancelse);
				tutorialwindownum = 0;
				tutorialvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 11;
				battletipsvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
			}
		}
		// In the statistics window, Left/Right also change cpulevel, which reloads the per-level
		// computer statistics on screen.
		if(windownum == 6)//ステータス画面
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0)
			{
				secontroller.PlayOneShot(cancelse);
				movebindtime = 0.6f;
				
				windownum = 0;
				
				statisticsvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.3f);
				titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode]+10.0f),0.6f,RotateMode.Fast).SetEase(Ease.InSine);
				titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.6f,false).SetEase(Ease.InSine);
				DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.6f).SetEase(Ease.InSine);
				
				DOVirtual.DelayedCall(0.3f,()=>{
					for(int i = 0;i < 8;++i)
					{
						if(i != mode)
						{
							titletexts[i].transform.DOLocalMoveX(-75.0f,0.3f);
							titletexts[i].transform.DOLocalMoveY(titletexts[i].transform.localPosition.y + 22.040873f,0.3f);
						}
					}
				},true);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow) && movebindtime < 0 && cpulevel > 1)
			{
				secontroller.PlayOneShot(cursorse);
				--cpulevel;
				setcpudifficulty();
			}
			else if(Input.GetKeyDown(KeyCode.RightArrow) && movebindtime < 0 && cpulevel < 5)
			{
				secontroller.PlayOneShot(cursorse);
				++cpulevel;
				setcpudifficulty();
			}
		}
		// The options and credits windows handle only Down in Update, which closes them with the
		// same restore steps the other windows use.
		if(windownum == 7)//オプション画面
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0)
			{
				secontroller.PlayOneShot(cancelse);
				movebindtime = 0.6f;
				
				windownum = 0;
				
				optionvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.3f);
				titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode]+10.0f),0.6f,RotateMode.Fast).SetEase(Ease.InSine);
				titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.6f,false).SetEase(Ease.InSine);
				DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.6f).SetEase(Ease.InSine);
				
				DOVirtual.DelayedCall(0.3f,()=>{
					for(int i = 0;i < 8;++i)
					{
						if(i != mode)
						{
							titletexts[i].transform.DOLocalMoveX(-75.0f,0.3f);
							titletexts[i].transform.DOLocalMoveY(titletexts[i].transform.localPosition.y + 22.040873f,0.3f);
						}
					}
				},true);
			}
		}
		if(windownum == 8)//クレジット画面
		{
			if(Input.GetKeyDown(KeyCode.DownArrow) && movebindtime < 0)
			{
				secontroller.PlayOneShot(cancelse);
				movebindtime = 0.6f;
				
				windownum = 0;
				
				creditvirtualcamera.GetComponent<CinemachineVirtualCamera>().Priority = 9;
				backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.3f);
				titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode]+10.0f),0.6f,RotateMode.Fast).SetEase(Ease.InSine);
				titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.6f,false).SetEase(Ease.InSine);
				DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.6f).SetEase(Ease.InSine);
				
				DOVirtual.DelayedCall(0.3f,()=>{
					for(int i = 0;i < 8;++i)
					{
						if(i != mode)
						{
							titletexts[i].transform.DOLocalMoveX(-75.0f,0.3f);
							titletexts[i].transform.DOLocalMoveY(titletexts[i].transform.localPosition.y + 22.040873f,0.3f);
						}
					}
				},true);
			}
		}
		
		// Every frame, each title's transform and live font size are copied onto its two overlay
		// texts, so the overlays follow tweens applied to titletexts and fontsizes.
		for(int i = 0;i < 8;++i)
		{
			maintitletexts[i].transform.position = titletexts[i].transform.position;
			maintitletexts[i].transform.eulerAngles = titletexts[i].transform.eulerAngles;
			maintitletexts[i].GetComponent<TextMeshProUGUI>().fontSize = fontsizes[i];
			
			titletexts[i].GetComponent<TextMeshProUGUI>().fontSize = fontsizes[i];
			
			maintitletexts2[i].transform.position = titletexts[i].transform.position;
			maintitletexts2[i].transform.eulerAngles = titletexts[i].transform.eulerAngles;
			maintitletexts2[i].GetComponent<TextMeshProUGUI>().fontSize = fontsizes[i];
		}
		
		// The scroll wraps within a 138-unit band. At -21.5 the offset jumps to -159.5, so the
		// pattern repeats about every 2.76 s (138 / 50).
		wakupos += Time.deltaTime*50.0f;
        if(wakupos > -22)
        {
            wakupos -= 138.0f; 
        }
        bmwaku.transform.localPosition = new Vector3(-180.0f,wakupos,0);
        bmwaku2.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku3.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku4.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku5.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku6.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku7.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku8.transform.localPosition = new Vector3(wakupos,0,0);
        bmwaku9.transform.localPosition = new Vector3(wakupos,0,0);

		// lptext and lptext3 always show LP as five digits, for example LP 00750. lptext2 is
		// updated only outside window 2, where setcpudifficulty's computer label stays.
		lptext.GetComponent<TextMeshProUGUI>().text = ("LP " + lp.ToString("D5"));
		lptext3.GetComponent<TextMeshProUGUI>().text = ("LP " + lp.ToString("D5"));
		lptext.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
		if(windownum != 2)
		{
			lptext2.GetComponent<TextMeshProUGUI>().text = ("LP " + lp.ToString("D5"));
			lptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
		}
		// The colour tiers nest, so the deepest threshold passed wins: 3000 LP gets the 2500
		// colour, and from 10000 the special material is applied as well. Outside window 2 the
		// three texts are recoloured every frame; in window 2 none of them are.
		if(lp >= 1000 && windownum != 2)
		{
			lptext.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,1.0f,0.1697f);
			lptext3.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,1.0f,0.1697f);
			lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,1.0f,0.1697f);
			if(lp >= 2500)
			{
				lptext.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.9716f,0.0f);
				lptext3.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.9716f,0.0f);
				lptext2.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.9716f,0.0f);
				if(lp >= 4000)
				{
					lptext.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.5356f,0.0f);
					lptext2.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.5356f,0.0f);
					lptext3.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.5356f,0.0f);
					if(lp >= 5500)
					{
						lptext.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.1108f,0.0f);
						lptext2.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.1108f,0.0f);
						lptext3.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.1108f,0.0f);
						if(lp >= 7000)
						{
							lptext.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.300f,1.0f);
							lptext2.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.300f,1.0f);
							lptext3.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.300f,1.0f);
							if(lp >= 8500)
							{
								lptext.GetComponent<TextMeshProUGUI>().color = new Color(0.756f,0.0f,1.0f);
								lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.756f,0.0f,1.0f);
								lptext3.GetComponent<TextMeshProUGUI>().color = new Color(0.756f,0.0f,1.0f);
								if(lp >= 10000)
								{
									lptext.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
									lptext.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f,0.324f,0.097f);
									lptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
									lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f,0.324f,0.097f);
									lptext3.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
									lptext3.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f,0.324f,0.097f);
									if(lp >= 12500)
									{
										lptext.GetComponent<TextMeshProUGUI>().color = new Color(0.566f,0.4992f,0.4992f);
										lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.566f,0.4992f,0.4992f);
										lptext3.GetComponent<TextMeshProUGUI>().color = new Color(0.566f,0.4992f,0.4992f);
										if(lp >= 15000)
										{
											lptext.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f,0.5427f,0.0f);
											lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f,0.5427f,0.0f);
											lptext3.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f,0.5427f,0.0f);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else if(windownum != 2)
		{
			lptext.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,0.3370f,1.0f);
			lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,0.3370f,1.0f);
			lptext3.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,0.3370f,1.0f);
		}
		// The practice window overwrites lptext2 after the tiering above, so it shows a fixed grey
		// label instead of the point count.
		if(windownum == 4)
		{
			lptext2.GetComponent<TextMeshProUGUI>().text = "LP変動なし";
			lptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
			lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.8f,0.8f,0.8f);
		}
		
		// Applied after the tweens have moved playfontsize and backfontsize.
		playtext.GetComponent<TextMeshProUGUI>().fontSize = playfontsize;
		backtext.GetComponent<TextMeshProUGUI>().fontSize = backfontsize;
    }
	
	/// <summary>
	/// Moves the highlight by plus; callers keep the result within 0..7. The old entry collapses to
	/// height 0, turns to 10 degrees, shrinks to font 10 and slides to its list slot. The new entry
	/// expands to full size and its stored pose, and its content text is typed in.
	/// </summary>
	public void modechange(int plus)
	{
		// The font tween closure needs the old index, because mode changes below before the tween
		// runs.
		int oldmode = mode;
		
		backs[mode].GetComponent<RectTransform>().DOSizeDelta(new Vector2(backsizes[mode].x,0),0.2f);
		titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,10.0f),0.2f,RotateMode.Fast);
		DOTween.To(()=>fontsizes[oldmode], (n) => fontsizes[oldmode] = n, 10, 0.2f);
		// The slot position depends on direction. With entry 2 as the old entry, moving up sends
		// it to y = -99 + (7 - 2) * 11 = -44, and moving down sends it to y = 13 - 2 * 11 = -9.
		if(plus < 0)
		{
			titletexts[mode].transform.DOLocalMove(new Vector3(-75,-99+((7-mode)*11),0),0.2f,false);
		}
		else
		{
			titletexts[mode].transform.DOLocalMove(new Vector3(-75,13-mode*11,0),0.2f,false);
		}
		// This method does not check bounds; callers keep mode within 0..7.
		mode += plus;
		backs[mode].GetComponent<RectTransform>().DOSizeDelta(backsizes[mode],0.2f);
		titletexts[mode].transform.DOLocalRotate(new Vector3(0.0f,0.0f,titlerots[mode] + 10.0f),0.2f,RotateMode.Fast);
		titletexts[mode].transform.DOLocalMove(titleposes[mode].transform.localPosition,0.2f,false);
		DOTween.To(()=>fontsizes[mode], (n) => fontsizes[mode] = n, titlefontsizes[mode], 0.2f);

		contenttexts[mode].GetComponent<Text>().DOText(contents[mode],1.0f,true, ScrambleMode.All);
		
	}
	
	/// <summary>
	/// Loads team data into the static player arrays and rebuilds the board models. The parameters
	/// teamnum and tutorialnum hide the fields with the same names; the teamnum field is set inside
	/// the delayed call.
	/// </summary>
	public void teamselect(int teamnum,bool changeeffect = true, bool istutorial = false,int tutorialnum = 0)
	{
		float delaytime = 0;
		// With the effect, the covers grow for 0.15 s and all loading waits 0.3 s; without it, the
		// delayed call has zero delay. Either way the arrays change only when the call fires, so
		// reading them in the same frame still gives the previous team.
		if(changeeffect)
		{
			delaytime = 0.3f;
			teamback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3000,1700),0.15f);
			teamback2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3000,3000),0.15f);
		}
		DOVirtual.DelayedCall(delaytime,()=>{
			teamback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(900,100),0.25f).SetEase(Ease.InSine);
			teamback2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(900,100),0.25f).SetEase(Ease.InSine);
			this.teamnum = teamnum;
		
			for(int i = 0;i < 3;++i)
			{
				// Each tutorial lineup leaves out one of roster entries 0 to 3: lineup 0 is 0, 1,
				// 2; lineup 1 is 0, 2, 3; lineup 2 is 0, 1, 3.
				if(istutorial)
				{
					if(tutorialnum == 0)
					{
						charanum[i] = i;
					}
					else if(tutorialnum == 1)
					{
						if(i == 0)
						{
							charanum[i] = i;
						}
						else
						{
							charanum[i] = i + 1;
						}
					}
					else if(tutorialnum == 2)
					{
						if(i != 2)
						{
							charanum[i] = i;
						}
						else
						{
							charanum[i] = i+1;
						}
					}
				}
				else
				{
					// Reads the saved slot; for example, key T1NUMBER0 holds team 1 slot 0. It
					// defaults to the slot number, so an unsaved team is roster 0, 1, 2.
					charanum[i] = PlayerPrefs.GetInt("T" + teamnum.ToString("D") + "NUMBER" + i.ToString("D"),i);
				}
				// Every per-slot field is copied from the roster tables, including the intros for
				// each slot's three attack and three magic skills.
				hp[i] = charahps[charanum[i]];
				mp[i] = charamps[charanum[i]];
				atk[i] = charaatks[charanum[i]];
				mpw[i] = charampws[charanum[i]];
				def[i] = charadefs[charanum[i]];
				bsp[i] = charabsps[charanum[i]];
				asp[i] = charaasps[charanum[i]];
				intro[i] = charaintros[charanum[i]];
				charaname[i] = charanames[charanum[i]];
				job[i] = charajobs[charanum[i]];
				needmp[3*i] = charaneedmps1[charanum[i]];
				attackname[3*i] = charaattacknames1[charanum[i]];
				needmp[3*i + 1] = charaneedmps2[charanum[i]];
				attackname[3*i + 1] = charaattacknames2[charanum[i]];
				needmp[3*i + 2] = charaneedmps3[charanum[i]];
				attackname[3*i + 2] = charaattacknames3[charanum[i]];
				
				magicname[3*i] = charamagicnames1[charanum[i]];
				magicname[3*i + 1] = charamagicnames2[charanum[i]];
				magicname[3*i + 2] = charamagicnames3[charanum[i]];
				
				attackintro[3*i] = charaattackintros1[charanum[i]];
				attackintro[3*i + 1] = charaattackintros2[charanum[i]];
				attackintro[3*i + 2] = charaattackintros3[charanum[i]];
		
				magicintro[3*i] = charamagicintros1[charanum[i]];
				magicintro[3*i + 1] = charamagicintros2[charanum[i]];
				magicintro[3*i + 2] = charamagicintros3[charanum[i]];
			
				// Each old model is destroyed before a new copy of the roster prefab is attached,
				// with zero local rotation and the position from resultcontroller.getcharacterpos.
				// This keeps one model per board.
				nametexts[i].GetComponent<Text>().DOText(charaname[i],1.0f,true, ScrambleMode.All).SetEase(Ease.Linear);
				hptexts[i].GetComponent<Text>().text = hp[i].ToString("D");
				jobtexts[i].GetComponent<Text>().text = getjobname(job[i],true);
				jobtexts[i].GetComponent<Text>().color = getjobcolor(job[i]);
				Destroy(characters[i]);
				characters[i] = Instantiate(characterobjects[charanum[i]]);
				characters[i].transform.SetParent(bmoboards[i].transform);
				characters[i].transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
				characters[i].transform.localPosition = resultcontroller.getcharacterpos(charanum[i]);
			}
			// Boards 3 to 5 repeat slots 0 to 2 with the same texts and models.
			for(int i = 3;i < 6;++i)
			{
				nametexts[i].GetComponent<Text>().DOText(charaname[i - 3],1.0f,true, ScrambleMode.All).SetEase(Ease.Linear);
				hptexts[i].GetComponent<Text>().text = hp[i - 3].ToString("D");
				jobtexts[i].GetComponent<Text>().text = getjobname(job[i - 3],true);
				jobtexts[i].GetComponent<Text>().color = getjobcolor(job[i - 3]);
				Destroy(characters[i]);
				characters[i] = Instantiate(characterobjects[charanum[i - 3]]);
				characters[i].transform.SetParent(bmoboards[i].transform);
				characters[i].transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
				characters[i].transform.localPosition = resultcontroller.getcharacterpos(charanum[i - 3]);
			}
			// The team name comes from T<n>TEAMNAME, or a default built from a fixed prefix and
			// teamnum + 1, so team 0 shows 1.
			teamtext.GetComponent<Text>().DOText(PlayerPrefs.GetString("T" + teamnum.ToString("D") + "TEAMNAME","チーム" + (teamnum+1).ToString("D")),0.5f,true, ScrambleMode.All);
			teamtext2.GetComponent<Text>().DOText(PlayerPrefs.GetString("T" + teamnum.ToString("D") + "TEAMNAME","チーム" + (teamnum+1).ToString("D")),0.5f,true, ScrambleMode.All);
			teamtext3.GetComponent<Text>().DOText(PlayerPrefs.GetString("T" + teamnum.ToString("D") + "TEAMNAME","チーム" + (teamnum+1).ToString("D")),0.5f,true, ScrambleMode.All);
			// Redraws the current status page from the new arrays; change 0 keeps the page.
			statusdetailset(0);
			
			// Board 7 gets a double-size model built from the saved slot 0 key, not from
			// charanum[0].
			Destroy(characters[7]);
			characters[7] = Instantiate(characterobjects[PlayerPrefs.GetInt("T" + teamnum.ToString("D") + "NUMBER0",0)]);
			characters[7].transform.SetParent(bmoboards[7].transform);
			characters[7].transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
			characters[7].transform.localScale = new Vector3(characters[7].transform.localScale.x*2,characters[7].transform.localScale.y*2,1);
			characters[7].transform.localPosition = resultcontroller.getcharacterpos(PlayerPrefs.GetInt("T" + teamnum.ToString("D") + "NUMBER0",0));
		},true);
	}
	/// <summary>
	/// Shifts the status page by change and redraws the bars. Bar i in 0..8 belongs to slot i / 3
	/// and shows item i % 3; bars and texts 9 to 11 hold one description line per slot.
	/// </summary>
	public void statusdetailset(int change)
	{
		/*
		0 ATK,MPW,DEF
		1 MP,BSP,ASP
		2 特技
		3 魔法
		4~6 技
		7~9 魔法
		10 職業・紹介
		 */
		statusdetailnum += change;
		// The page wraps: -1 becomes 10 and 11 becomes 0.
		if(statusdetailnum < 0)
		{
			statusdetailnum = 10;
		}
		else if(statusdetailnum > 10)
		{
			statusdetailnum = 0;
		}
		
		for(int i = 0;i < 9;++i)
		{
			switch(statusdetailnum)
			{
				case 0:
					// Page 0 draws stats against a scale of 80, so ATK 40 fills half a bar; the
					// description lines are emptied.
					if(i % 3 == 0)
					{
						statusdetailtexts[i].GetComponent<Text>().DOText("ATK " + atk[i/3].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(atk[i/3]/80.0f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(1.0f,0.5f,0.5f,1);
					}
					if(i % 3 == 1)
					{
						statusdetailtexts[i].GetComponent<Text>().DOText("MPW " + mpw[(i-1)/3].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(mpw[(i-1)/3]/80.0f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(0.8f,0.4f,1.0f,1);
					}
					if(i % 3 == 2)
					{
						statusdetailtexts[i].GetComponent<Text>().DOText("DEF " + def[(i-2)/3].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(def[(i-2)/3]/80.0f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(0.5f,0.5f,1.0f,1);
						
					}
					if(i < 3)
					{
						statusdetails[9+i].GetComponent<Image>().DOFillAmount(0f,0.3f);
						statusdetailtexts[9+i].GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.None);
					}
					break;
				case 1:
					// Page 1 draws MP out of 300 and BSP out of 100; the ASP bar fills 1, 0.6 or
					// 0.3 for the three recognised labels.
					if(i % 3 == 0)
					{
						statusdetailtexts[i].GetComponent<Text>().DOText("MP " + mp[i/3].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(mp[i/3]/300.0f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(1.0f,0.5f,1.0f,1);
					}
					if(i % 3 == 1)
					{
						statusdetailtexts[i].GetComponent<Text>().DOText("BSP " + bsp[(i-1)/3].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(bsp[(i-1)/3]/100.0f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(1.0f,0.7f,0.3f,1);
					}
					if(i % 3 == 2)
					{
						statusdetailtexts[i].GetComponent<Text>().DOText("ASP " + asp[(i-2)/3],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						if(asp[(i-2)/3] == "速い")
						{
							statusdetails[i].GetComponent<Image>().DOFillAmount(1,0.3f);
						}
						else if(asp[(i-2)/3] == "普通")
						{
							statusdetails[i].GetComponent<Image>().DOFillAmount(0.6f,0.3f);
						}
						else if(asp[(i-2)/3] == "遅い")
						{
							statusdetails[i].GetComponent<Image>().DOFillAmount(0.3f,0.3f);
						}
						statusdetails[i].GetComponent<Image>().color = new Color(1.0f,0.4f,0.4f,1);
					}
					break;
				// Pages 2 and 3 list all nine skill names, with bar i showing skill i % 3 of slot
				// i / 3.
				case 2:
				
						statusdetailtexts[i].GetComponent<Text>().DOText(attackname[i],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(1.0f,0.5f,0.5f,1);
					
					break;
				case 3:
				
						statusdetailtexts[i].GetComponent<Text>().DOText(magicname[i],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetails[i].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i].GetComponent<Image>().color = new Color(0.8f,0.4f,1.0f,1);
						if(i < 3)
						{
							statusdetails[9+i].GetComponent<Image>().DOFillAmount(0f,0.3f);
							statusdetailtexts[9+i].GetComponent<Text>().DOText("",0.3f,true, ScrambleMode.None);
						}
						break;
				// Pages 4 to 6 show skill statusdetailnum - 4 of each slot on bar i*3, with its
				// intro underneath; for example, page 5 for slot 2 uses attackname[7]. Bars 1, 2,
				// 4, 5, 7 and 8 keep whatever the previous page left.
				case 4:
				case 5:
				case 6:
					if(i < 3)
					{
						statusdetails[9+i].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i*3].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i*3].GetComponent<Image>().color = new Color(1.0f,0.5f,0.5f,1);
						statusdetailtexts[i*3].GetComponent<Text>().DOText(attackname[i*3 + (statusdetailnum - 4)],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetailtexts[9+i].GetComponent<Text>().DOText(attackintro[i*3 + (statusdetailnum - 4)],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					}
					break;
				// Pages 7 to 9 work the same way for magic skill statusdetailnum - 7; for example,
				// page 9 for slot 1 uses magicname[5].
				case 7:
				case 8:
				case 9:
					if(i < 3)
					{
						statusdetails[9+i].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i*3].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i*3].GetComponent<Image>().color = new Color(0.8f,0.4f,1.0f,1);
						statusdetailtexts[i*3].GetComponent<Text>().DOText(magicname[i*3 + (statusdetailnum - 7)],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetailtexts[9+i].GetComponent<Text>().DOText(magicintro[i*3 + (statusdetailnum - 7)],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
					}
					break;
				// Page 10 shows the full job name and the character intro, with bar i*3 coloured
				// by job 0..3. Any other job value leaves the colour as it was.
				case 10:
					if(i < 3)
					{
						statusdetails[9+i].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetails[i *3].GetComponent<Image>().DOFillAmount(1f,0.3f);
						statusdetailtexts[i*3].GetComponent<Text>().DOText(getjobname(job[i],false),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						statusdetailtexts[9+i].GetComponent<Text>().DOText(intro[i],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
						switch(job[i])
						{
							case 0:
								statusdetails[i *3].GetComponent<Image>().color = new Color(1.0f,0.5f,0.5f,1);
							break;
							case 1:
								statusdetails[i *3].GetComponent<Image>().color = new Color(0.5f,0.5f,1.0f,1);
							break;
							case 2:
								statusdetails[i *3].GetComponent<Image>().color = new Color(0.8f,0.5f,1.0f,1);
							break;
							case 3:
								statusdetails[i *3].GetComponent<Image>().color = new Color(1.0f,0.7f,0.3f,1);
							break;
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// num 1 moves the first cursor by plus and places arrow 1. num 2 moves the second cursor so it
	/// never lands on the first.
	/// </summary>
	public void changeorder(int num,int plus)
	{
		
		if(num == 1)
		{
			changeorder1 += plus;
			switch(changeorder1)
			{
				case 0:
					changearrow1.transform.DOMove(new Vector3(-12.5f,-20.0f,0),0.3f);
				break;
				case 1:
					changearrow1.transform.DOMove(new Vector3(-14.0f,-23.5f,0),0.3f);
				break;
				case 2:
					changearrow1.transform.DOMove(new Vector3(-15.5f,-27,0),0.3f);
				break;
			}
		}
		else if(num == 2)
		{
			// Update allows only a right move from 0. It goes to 1, or to 2 when the first cursor
			// already holds 1.
			if(changeorder2 == 0)
			{
				if(changeorder1 == 1)
				{
					changeorder2 = 2;
				}
				else
				{
					changeorder2 = 1;
				}
			}
			else if(changeorder2 == 1)
			{
				// From 1 the cursor moves only when the target slot is free. With the first on 0,
				// Right goes to 2 and Left stays at 1; with the first on 2, Left goes to 0 and
				// Right stays.
				if(plus == 1 && changeorder1 == 0)
				{
					changeorder2 = 2;
				}
				else if(plus == -1 && changeorder1 == 2)
				{
					changeorder2 = 0;
				}
			}
			else if(changeorder2 == 2)
			{
				// Update allows only a left move from 2. It goes to 1, or past 1 to 0 when the
				// first cursor holds 1.
				if(changeorder1 == 1)
				{
					changeorder2 = 0;
				}
				else
				{
					changeorder2 = 1;
				}
			}
			// Arrow points: slot 0 at (-12.5, -20), slot 1 at (-14, -23.5), slot 2 at (-15.5,
			// -27).
			switch(changeorder2)
			{
				case 0:
					changearrow2.transform.DOMove(new Vector3(-12.5f,-20.0f,0),0.3f);
				break;
				case 1:
					changearrow2.transform.DOMove(new Vector3(-14.0f,-23.5f,0),0.3f);
				break;
				case 2:
					changearrow2.transform.DOMove(new Vector3(-15.5f,-27.0f,0),0.3f);
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Maps job 0..3 to a one-letter or full name; any other value returns an empty string.
	/// </summary>
	public string getjobname(int job, bool shortname)
	{
		string returnstring = "";
		if(shortname)
		{
			switch(job)
			{
				case 0:
					returnstring = "A";
				break;
				case 1:
					returnstring = "T";
				break;
				case 2:
					returnstring = "W";
				break;
				case 3:	
					returnstring = "B";
				break;
			}
		}
		else
		{
			switch(job)
			{
				case 0:
					returnstring = "ATTACKER";
				break;
				case 1:
					returnstring = "TANK";
				break;
				case 2:
					returnstring = "WIZARD";
				break;
				case 3:
					returnstring = "BOOSTER";
				break;
			}
		}
		return returnstring;
	}
	/// <summary>
	/// Jobs 0..3 map to fixed colours; any other value returns fully transparent black.
	/// </summary>
	public Color getjobcolor(int job)
	{
		Color tempcolor = new Color(0,0,0,0);
		switch(job)
		{
			case 0:
				tempcolor = new Color(1.0f,0.0f,0.0f,1);
			break;
			case 1:
				tempcolor = new Color(0.0f,0.4f,0.8f,1);
			break;
			case 2:
				tempcolor = new Color(1.0f,0.2f,0.9f,1);
			break;
			case 3:
				tempcolor = new Color(1.0f,0.6f,0.0f,1);
			break;
		}
		return tempcolor;
	}
	/// <summary>
	/// Commits name entry only while buildwindowpos is 1 and the field is not empty. It saves
	/// T&lt;n&gt;TEAMNAME, clears and unfocuses the field, returns to sub-state 0 and rewrites all
	/// three team labels.
	/// </summary>
	public void getteamname()
	{
		if(buildwindowpos == 1 && teamnameinput.GetComponent<InputField>().text != "")
		{
			PlayerPrefs.SetString("T" + teamnum.ToString("D") + "TEAMNAME",teamnameinput.GetComponent<InputField>().text);
			teamnameinput.GetComponent<InputField>().text = "";
			EventSystem.current.SetSelectedGameObject(null);
			buildwindowpos = 0;
			teamnameinput.transform.DOLocalMove(new Vector3(-298.0f,-540.0f,0),0.2f);
			teamtext.GetComponent<Text>().DOText(PlayerPrefs.GetString("T" + teamnum.ToString("D") + "TEAMNAME","チーム" + (teamnum+1).ToString("D")),0.5f,true, ScrambleMode.All);
			teamtext2.GetComponent<Text>().DOText(PlayerPrefs.GetString("T" + teamnum.ToString("D") + "TEAMNAME","チーム" + (teamnum+1).ToString("D")),0.5f,true, ScrambleMode.All);
			teamtext3.GetComponent<Text>().DOText(PlayerPrefs.GetString("T" + teamnum.ToString("D") + "TEAMNAME","チーム" + (teamnum+1).ToString("D")),0.5f,true, ScrambleMode.All);
			DOVirtual.DelayedCall(0.1f,()=>{
				buildinfoback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1443,80),0.2f);
				buildinfotext.GetComponent<Text>().DOText("編集するチームを選択してください",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
				buildactiontext.GetComponent<Text>().DOText("左右キー・チーム変更／上キー・決定／下キー・戻る／エンターキー・チーム名変更",0.5f,true, ScrambleMode.All).SetEase(Ease.Linear);
			},true);
		}
	}
	/// <summary>
	/// Steps the browsed roster index by plus within 0..3, where 0 redraws as is, and fills the
	/// change window.
	/// </summary>
	public void changecharacterset(int plus)
	{
		if(changecharanum > 0 && plus == -1)
		{
			changecharanum--;
		}
		else if(plus == 1 && changecharanum < 3)
		{
			changecharanum++;
		}
		// Gauge scales: ATK, MPW, DEF and BSP out of 80, HP out of 800, MP out of 300. For
		// example, HP 600 fills 0.75.
		changeatktext.GetComponent<Text>().DOText("ATK " + charaatks[changecharanum].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		changeatkgauge.GetComponent<Image>().DOFillAmount(charaatks[changecharanum]/80.0f,0.3f);
		changempwtext.GetComponent<Text>().DOText("MPW " + charampws[changecharanum].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		changempwgauge.GetComponent<Image>().DOFillAmount(charampws[changecharanum]/80.0f,0.3f);
		changedeftext.GetComponent<Text>().DOText("DEF " + charadefs[changecharanum].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		changedefgauge.GetComponent<Image>().DOFillAmount(charadefs[changecharanum]/80.0f,0.3f);
		
		changehptext.GetComponent<Text>().DOText("HP " + charahps[changecharanum].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		changehpgauge.GetComponent<Image>().DOFillAmount(charahps[changecharanum]/800.0f,0.3f);
		changemptext.GetComponent<Text>().DOText("MP " + charamps[changecharanum].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		changempgauge.GetComponent<Image>().DOFillAmount(charamps[changecharanum]/300.0f,0.3f);
		changeasptext.GetComponent<Text>().DOText("ASP " + charaasps[changecharanum],0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		// The ASP gauge fills 1, 0.6 or 0.3 for the three recognised labels and keeps its previous
		// fill for any other.
		if(charaasps[changecharanum] == "速い")
		{
			changeaspgauge.GetComponent<Image>().DOFillAmount(1.0f,0.3f);
		}
		else if(charaasps[changecharanum] == "普通")
		{
			changeaspgauge.GetComponent<Image>().DOFillAmount(0.6f,0.3f);
		}
		else if(charaasps[changecharanum] == "遅い")
		{
			changeaspgauge.GetComponent<Image>().DOFillAmount(0.3f,0.3f);
		}
		changebsptext.GetComponent<Text>().DOText("BSP " + charabsps[changecharanum].ToString("D"),0.3f,true, ScrambleMode.All).SetEase(Ease.Linear);
		changebspgauge.GetComponent<Image>().DOFillAmount(charabsps[changecharanum]/80.0f,0.3f);
		changeattacknamegauge.GetComponent<Image>().DOFillAmount(0.8f,0.3f);
		changemagicnamegauge.GetComponent<Image>().DOFillAmount(0.8f,0.3f);
		// The skill names are listed one per line, each with a bullet prefix.
		changeattacknametext.GetComponent<Text>().DOText("・" + charaattacknames1[changecharanum] + "\n" + "・" + charaattacknames2[changecharanum] + "\n" + "・" +
		charaattacknames3[changecharanum],0.3f,true, ScrambleMode.All);
		changemagicnametext.GetComponent<Text>().DOText("・" + charamagicnames1[changecharanum] + "\n" + "・" + charamagicnames2[changecharanum] + "\n" + "・" +
		charamagicnames3[changecharanum],0.3f,true, ScrambleMode.All);
		changenametext.GetComponent<Text>().DOText(charanames[changecharanum],0.3f,true, ScrambleMode.All);
		changejobtext.GetComponent<Text>().DOText(getjobname(charajobs[changecharanum],false),0.3f,true, ScrambleMode.All);
		changejobtext.GetComponent<Text>().color = getjobcolor(charajobs[changecharanum]);
		// The preview uses the characterobjectslayer400 prefab, mirrored in x by the negative
		// factor and enlarged 1.33 times.
		Destroy(characters[6]);
		characters[6] = Instantiate(characterobjectslayer400[changecharanum]);
		characters[6].transform.SetParent(bmoboards[6].transform);
		characters[6].transform.localEulerAngles = new Vector3(0.0f,0.0f,0.0f);
		characters[6].transform.localScale = new Vector3(-1.33f*characters[6].transform.localScale.x,1.33f*characters[6].transform.localScale.y,1);
		characters[6].transform.localPosition = resultcontroller.getcharacterpos(changecharanum);
	}
	/// <summary>
	/// Tweens the tab sizes (250 for the selected tab, 180 for the others) and opens the selected
	/// tab's background to its own height; Update turns the sizes into scales.
	/// </summary>
	public void settutorial()
	{
		for(int i = 0;i < 3;++i)
		{
			// A for loop's variable is shared across iterations, so each tween closure captures
			// its own copy. Without it, every closure would see i = 3 and index past the array.
			int n = i;
			if(i == tutorialnum)
			{
				DOTween.To(()=>tutorialfontsizes[n], (value) => tutorialfontsizes[n] = value, 250.0f, 0.3f);
			}
			else
			{
				DOTween.To(()=>tutorialfontsizes[n], (value) => tutorialfontsizes[n] = value, 180.0f, 0.3f);
			}
		}
		if(tutorialnum == 0)
		{
			tutorialbacks[0].GetComponent<RectTransform>().DOSizeDelta(new Vector2(2150.0f,700.0f),0.3f);
		}
		if(tutorialnum == 1)
		{
			tutorialbacks[1].GetComponent<RectTransform>().DOSizeDelta(new Vector2(2150.0f,650.0f),0.3f);
		}
		if(tutorialnum == 2)
		{
			tutorialbacks[2].GetComponent<RectTransform>().DOSizeDelta(new Vector2(2150.0f,670.0f),0.3f);
		}
	}
	/// <summary>
	/// Draws three distinct computer characters from 0 to 3. A redraw is checked again against
	/// every earlier slot.
	/// </summary>
	public void setenemy()
	{
		for(int i = 0;i < 3;++i)
		{
			// Range with int arguments excludes the upper bound, so the draws are 0 to 3.
			int charanum = UnityEngine.Random.Range(0,4);
			for(int n = 0;n < i;++n)
			{
				if(charanumcpu[n] == charanum)
				{
					charanum = UnityEngine.Random.Range(0,4);
					// n = -1 becomes 0 after the loop increment, restarting the check. For
					// example, slots hold 2 and 0 and slot 2 draws 0: the redraw gives 2, the
					// restart catches the clash with slot 0, and drawing continues until it gives
					// 1 or 3.
					n = -1;
				}
			}
			charanumcpu[i] = charanum;
		}
	}
	/// <summary>
	/// Levels 1 to 5 set cpustatusmulti to 8 through 12 and cpuwaittime to 3, 2, 1, 0.5 and 0; any
	/// other level leaves both unchanged. lptext2 gets the level label, which Update keeps only
	/// while windownum is 2.
	/// </summary>
	public void setcpudifficulty()
	{
		switch(cpulevel)
		{
			case 1:
				cpustatusmulti = 8;
				cpuwaittime = 3.0f;
				lptext2.GetComponent<TextMeshProUGUI>().text = "CPU LV1";
				lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,0.8f,1.0f,1);
			break;
			case 2:
				cpustatusmulti = 9;
				cpuwaittime = 2.0f;
				lptext2.GetComponent<TextMeshProUGUI>().text = "CPU LV2";
				lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.0f,1.0f,0.0f,1);
			break;
			case 3:
				cpustatusmulti = 10;
				cpuwaittime = 1.0f;
				lptext2.GetComponent<TextMeshProUGUI>().text = "CPU LV3";
				lptext2.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,1.0f,0.0f,1);
			break;
			case 4:
				cpustatusmulti = 11;
				cpuwaittime = 0.5f;
				lptext2.GetComponent<TextMeshProUGUI>().text = "CPU LV4";
				lptext2.GetComponent<TextMeshProUGUI>().color = new Color(1.0f,0.2f,0.0f,1);
			break;
			case 5:
				cpustatusmulti = 12;
				cpuwaittime = 0.0f;
				lptext2.GetComponent<TextMeshProUGUI>().text = "CPU LV5";
				lptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.5f,0.0f,1.0f,1);
			break;
		}
		cpulvtext.GetComponent<Text>().text = "CPU LV:" + cpulevel.ToString("D");
		
				// Computer statistics are stored per level under keys that end in the level
				// number, for example COMPUTERWIN3 for level 3.
				computerwinstext.GetComponent<Text>().text = "Wins:" + PlayerPrefs.GetInt("COMPUTERWIN" + cpulevel.ToString("D"),0).ToString("D");
				computerlosestext.GetComponent<Text>().text = "Loses:" + PlayerPrefs.GetInt("COMPUTERLOSE" + cpulevel.ToString("D"),0).ToString("D");
				computercauseddamagetext.GetComponent<Text>().text = "Caused Damage:" + PlayerPrefs.GetInt("COMPUTERCAUSEDDAMAGE" + cpulevel.ToString("D"),0).ToString("D");
				computerreceiveddamagetext.GetComponent<Text>().text = "Received Damage:" + PlayerPrefs.GetInt("COMPUTERRECEIVEDDAMAGE" + cpulevel.ToString("D"),0).ToString("D");
				playedcomputermatchtext.GetComponent<Text>().text = "Played Matches:" + PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + cpulevel.ToString("D"),0).ToString("D");
		// The rates are worked out as in Start and skipped when the level has no recorded matches.
		if(PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + cpulevel.ToString("D"),0) != 0)
		{
			float winrate = 100*PlayerPrefs.GetInt("COMPUTERWIN" + cpulevel.ToString("D"),0)/(float)PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + cpulevel.ToString("D"),0);
			float loserate = 100*PlayerPrefs.GetInt("COMPUTERLOSE" + cpulevel.ToString("D"),0)/(float)PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + cpulevel.ToString("D"),0);
			float perfectrate = 100*PlayerPrefs.GetInt("COMPUTERPERFECT" + cpulevel.ToString("D"),0)/(float)PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + cpulevel.ToString("D"),0);
			float computerlose03rate = 100*PlayerPrefs.GetInt("COMPUTER03LOSE" + cpulevel.ToString("D"),0)/(float)PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + cpulevel.ToString("D"),0);
			computerwinratetext.GetComponent<TextMeshProUGUI>().text = winrate.ToString("F1") + "%";
		computerloseratetext.GetComponent<TextMeshProUGUI>().text  = loserate.ToString("F1") + "%";
		computerperfectratetext.GetComponent<TextMeshProUGUI>().text  = perfectrate.ToString("F1") + "%";
		computer03loseratetext.GetComponent<TextMeshProUGUI>().text  = computerlose03rate.ToString("F1") + "%";
		computerwinbar.GetComponent<Image>().fillAmount = winrate/100.0f;
		computerperfectbar.GetComponent<Image>().fillAmount = perfectrate/100.0f;
		computer03losebar.GetComponent<Image>().fillAmount = computerlose03rate/100.0f;
		}
	}
	/// <summary>
	/// Steps the saved SE volume by 0.1, raising only while it is below 0.95 and lowering only
	/// while it is above 0.05. From 0.5, five raises reach about 1.0 and five lowerings about 0.0.
	/// The AudioSource and label follow each step, and a cursor sound plays.
	/// </summary>
	public void setsevolume(bool isplus)
	{
		if(isplus)
		{
			if(PlayerPrefs.GetFloat("SEVOLUME",0.5f) < 0.95f)
			{
				PlayerPrefs.SetFloat("SEVOLUME",PlayerPrefs.GetFloat("SEVOLUME",0.5f) + 0.1f);
				secontroller.volume = PlayerPrefs.GetFloat("SEVOLUME",0.5f);
				secontroller.PlayOneShot(cursorse);
				setext.GetComponent<Text>().text = PlayerPrefs.GetFloat("SEVOLUME",0.5f).ToString("F1");
			}
		}
		else
		{
			if(PlayerPrefs.GetFloat("SEVOLUME",0.5f) > 0.05f)
			{
				PlayerPrefs.SetFloat("SEVOLUME",PlayerPrefs.GetFloat("SEVOLUME",0.5f) - 0.1f);
				secontroller.volume = PlayerPrefs.GetFloat("SEVOLUME",0.5f);
				secontroller.PlayOneShot(cursorse);
				setext.GetComponent<Text>().text = PlayerPrefs.GetFloat("SEVOLUME",0.5f).ToString("F1");
			}
		}
	}
	/// <summary>
	/// Uses the same steps and limits for the BGM preference and the music source; the cursor sound
	/// plays on the SE source.
	/// </summary>
	public void setbgmvolume(bool isplus)
	{
		if(isplus)
		{
			if(PlayerPrefs.GetFloat("BGMVOLUME",0.5f) < 0.95f)
			{
				PlayerPrefs.SetFloat("BGMVOLUME",PlayerPrefs.GetFloat("BGMVOLUME",0.5f) + 0.1f);
				musiccontroller.volume = PlayerPrefs.GetFloat("BGMVOLUME",0.5f);
				secontroller.PlayOneShot(cursorse);
				bgmtext.GetComponent<Text>().text = PlayerPrefs.GetFloat("BGMVOLUME",0.5f).ToString("F1");
			}
		}
		else
		{
			if(PlayerPrefs.GetFloat("BGMVOLUME",0.5f) > 0.05f)
			{
				PlayerPrefs.SetFloat("BGMVOLUME",PlayerPrefs.GetFloat("BGMVOLUME",0.5f) - 0.1f);
				musiccontroller.volume = PlayerPrefs.GetFloat("BGMVOLUME",0.5f);
				secontroller.PlayOneShot(cursorse);
				bgmtext.GetComponent<Text>().text = PlayerPrefs.GetFloat("BGMVOLUME",0.5f).ToString("F1");
			}
		}
	}
	/// <summary>
	/// Accepts 1 to 10 characters. Longer or empty input is ignored without any sound.
	/// </summary>
	public void setname()
	{
		if(nameinputfield.GetComponent<InputField>().text.Length <= 10 && nameinputfield.GetComponent<InputField>().text != "")
		{
			secontroller.PlayOneShot(decidese2);
			PlayerPrefs.SetString("NAME",nameinputfield.GetComponent<InputField>().text);
			playername = PlayerPrefs.GetString("NAME","");
		}
	}
	/// <summary>
	/// Toggles subwindow and saves it as 1 or 0, the form Start reads back.
	/// </summary>
	public void setsubwindow()
	{
		secontroller.PlayOneShot(cursorse);
		
		subwindow = !subwindow;
		
		if(subwindow)
		{
			PlayerPrefs.SetInt("SUBWINDOW",1);
			subwindowtext.GetComponent<Text>().text = "ON";
		}
		else
		{
			PlayerPrefs.SetInt("SUBWINDOW",0);
			subwindowtext.GetComponent<Text>().text = "OFF";
		}
	}
	
}
