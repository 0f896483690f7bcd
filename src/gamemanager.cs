/*
 * Runs one two-sided battle scene. Side 1 and side 2 each have a split set of fields, and index 0
 * of each hp array is the active character, with indexes 1 and 2 on the bench. Start either begins
 * online matching or loads a CPU opponent for side 2 in Photon offline mode. Each Update turns the
 * change in the Photon server clock into a millisecond step. That step drives cooldowns, pending
 * character changes, knockouts, status expiry, boost charge, guard boost and the end-of-match
 * countdown. Local keys then drive a paged command menu that sends RPCs to every client. At the
 * finish, results are copied into static fields, which the static getters serve to the result
 * scene.
 */
using UnityEngine;
using Photon.Pun;
using TMPro;
using UnityEngine.UI;
using Photon.Chat;
using DG.Tweening;
using UnityEngine.SceneManagement;
public partial class gamemanager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Plays every one-shot sound effect in this class.
    /// </summary>
    public AudioSource secontroller;
    public AudioSource bgmcontroller;
    GameObject firstscript;
    GameObject secondscript;
    //キャラ、ステータス等
    public GameObject firstcharacter;//1キャラ（自分の場合が多い）
    public GameObject secondcharacter;//2キャラ（〃）
    public GameObject firstbar;//1キャラの頭上のhpバー
    public GameObject secondbar;//2キャラの頭上のhpバー
    public GameObject kyamera;//カメラ
    public int triggernum1;//1の行動の種類
    public int triggernum2;//2の行動の種類
    public int firstactionstarttime;//1の行動開始時間
    public int secondactionstarttime;//2の行動開始時間
    int currenttime;//総時間
    int firsteffecthp;//1のエフェクト
    int secondeffecthp;//2のエフェクト
    int firsteffectmp;//1のMPエフェクト
    int secondeffectmp;//2のMPエフェクト
    int boostready;//boost可能か
    int firstboostcount;//1のboostのカウント
    public int firstboost;//１のboostが使えるか
    int firstboostactive;//1のboost活性化しているか
    int secondboostcount;//2のboostのカウント
    public int secondboost;//２のboostが使えるか
    int secondboostactive;//2のboost活性化しているか
    int chosenskill;//コマンドで選んだスキル
    int changenum;//チェンジの番号
    public int changenumcpu;//チェンジの番号(CPUのセリフ用)
    public int firstkillpoint;//1のkill数
    public int secondkillpoint;//2のkill数
    int gamefinishpoint;//終了文スキップ用
    int combo;//コンボ数
    int combodamage;//コンボダメージ
    int combopassedtime;//コンボの持続時間
    int bestdps;//一番dpsが高くなった時刻
    int suddendeathcount;//サドゥンデスのカウント
    float wakupos;//枠の座標
    float subwindowfill;//サブウィンドウのバー
    int firsteffectcount;//1のエフェクトのカウント
    int secondeffectcount;//2のエフェクトのカウント
    static string firstnamestatic;//1の通称（人用）
    static string secondnamestatic;//2の通称（人用）
    public string firstname;//1の通称
    public string secondname;//2の通称
    public GameObject firstcrtext;//1の残りチャージ時間
    public GameObject secondcrtext;//2の残りチャージ時間
    public GameObject firstnametext;//1の通称表示
    public GameObject secondnametext;//2の通称表示
    public GameObject commandboard;//コマンド
    public GameObject commandarrow;//コマンド選択矢印
    public GameObject skillcursor;
    public GameObject commandcanvas;//コマンド全体
    public GameObject cooltimetext;//クールタイム
    public GameObject cooltimetexts;//クールタイム
    public GameObject cooltimetextms;//クールタイム
    public GameObject commandboardparent;//コマンド文字親オブジェクト
    public GameObject statusparticle;
    public GameObject firstdamagebar;
    public GameObject seconddamagebar;
    public GameObject firstmpusebar;
    public GameObject secondmpusebar;
    public GameObject firsthealbar;
    public GameObject secondhealbar;
    public GameObject firstmphealbar;
    public GameObject secondmphealbar;
    public GameObject firstboosttext;
    public GameObject firstboosttextms;
    public GameObject secondboosttext;
    public GameObject secondboosttextms;
    public GameObject yakedoparticle;
    public GameObject counterarrow;
    public GameObject counteractiveparticle;
    public GameObject damageshieldparticle;
    public GameObject mahiparticle;
    public GameObject healparticle;
    public GameObject mphealparticle;
    public GameObject boosthealparticle;
    public GameObject coolboostparticle;
    public GameObject changeobject;
    public GameObject changeboardtext;
    public GameObject killedtext;
    public GameObject bmocrystal;
    public GameObject substatuscanvas;
    public GameObject knockoutparticle;
    public GameObject killedparticle;
    public GameObject guardtext;
    public GameObject boostedguardtext;
    public GameObject boostguardtimetext;
    public GameObject guardparticle;
    public GameObject guardbparticle;
    public GameObject boostguardparticle;
    public GameObject firstboostguard;
    public GameObject secondboostguard;
    Sequence sequence;

    public GameObject gamesetcanvas;//ゲームセット
    public GameObject youwintext;
    public GameObject youlosetext;
    public GameObject youwinobject;
    public GameObject youloseobject;

    public GameObject gamesetline;
    public GameObject gamesetline2;
    public GameObject gamesetblack;
    public GameObject gamesetblack2;

    public GameObject firstlptext;//1のlp
    public GameObject secondlptext;//2のlp

    public GameObject matchingback;//マッチング関係
    public GameObject matchingtext;
    public GameObject searchingforenemytext;
    public GameObject firstnamewindow;
    public GameObject secondnamewindow;
    public GameObject firstnametext2;
    public GameObject secondnametext2;
    public GameObject firstcharanamematchingtext;
    public GameObject secondcharanamematchingtext;
    public GameObject firstmatchingchara;
    public GameObject secondmatchingchara;
    public GameObject firstbmboard;
    public GameObject secondbmboard;
    public GameObject bmwaku1;
    public GameObject bmwaku2;
    public GameObject bmwakutext1;
    public GameObject bmwakutext2;
    public GameObject firstyouorenemy;
    public GameObject secondyouorenemy;
    public GameObject firstlptext2;
    public GameObject secondlptext2;
    public GameObject vstext;
    public GameObject matchingleft;
    public GameObject matchingright;
    public GameObject matchingstar;

    public GameObject getreadytext;
    public GameObject boostwaveparticle;

    public GameObject practicewindow;//練習用ウィンドウ
    public GameObject totaldamagetext;
    public GameObject combodamagetext;
    public GameObject combotext;
    public GameObject dpstext;
    public GameObject bestdpstext;
    public GameObject combogauge;

    public GameObject readyforthenext;//nextテキスト

    public GameObject gametext;//バトルステージ表示
    public GameObject gameback;

    public GameObject matchingparent;//マッチング終了文字

    public GameObject suddendeath;//サドゥンデス
    public GameObject suddendeathdamagetext;
    public GameObject suddendeathto;
    public GameObject suddendeathtimetext;

    public GameObject enemycuttext;//敵の通信切断表示


    public GameObject tutorialwindow;//チュートリアル
    public GameObject tutorial;

    public GameObject subwindow;//サブウィンドウ
    public GameObject subwindowtext;
    damageeffectcontroller effectcontroller;
    characterspritereturner characterspritereturner;

    public Material lpnormalmaterial;
    public Material lpspecialmaterial;

    //sound
    public AudioClip matchstartse;
    public AudioClip matchestablishse;
    public AudioClip movese;
    public AudioClip vsse;
    public AudioClip opense;
    public AudioClip opense2;
    public AudioClip readyse;
    public AudioClip gamestartse;
    public AudioClip theme_of_the_triumphal_return;
    public AudioClip Dance_Sword_Dance;
    public AudioClip kose;
    public AudioClip gamesetse;
    public AudioClip perfectse;
    public AudioClip movese2;
    public AudioClip kose2;
    public AudioClip bombse;
    public AudioClip cursorse;
    public AudioClip decidese;
    public AudioClip guardse;
    public AudioClip cancelse;
    public AudioClip boostse;
    public AudioClip boostactivatese;
    public AudioClip warningse;
    public AudioClip warpse;
    public AudioClip backfromcool;
    public AudioClip boostgetse;
    public AudioClip suddendeathcountse;
    public AudioClip suddendeathse;
    public AudioClip yakedose;
    public AudioClip boostguardremovese;
    public AudioClip gamesetse2;
    public AudioClip statusupse;
    public AudioClip statusdownse;
    public AudioClip healse;
    public AudioClip counterse;
    public AudioClip counteractivatese;
    public AudioClip damageshieldse;
    public AudioClip mahise;
    public AudioClip defbreakse;
    public AudioClip guardactivese;
    public AudioClip attackhitse;
    public AudioClip scenemovese;
    public AudioClip ganse;

    /// <summary>
    /// Any num other than 1 gives side 2's value; every getter below that takes num follows the
    /// same rule.
    /// </summary>
    public static string getname(int num)//キャラの通称
    {
        string name="";
        if(num==1){
            name=firstnamestatic;
        }
        else{
            name=secondnamestatic;
        }
        return name;
    }
    public static int getdamage(int num)//それぞれのトータルダメージ
    {
        int damage=0;
        if(num==1){
            damage=firstdamage;
        }
        else{
            damage=seconddamage;
        }
        return damage;
    }
    public static int getlp(int num)//要救護者用のlp
    {
        int lp=0;
        if(num==1){
            lp=firstlp;
        }
        else{
            lp=secondlp;
        }
        return lp;
    }
    /// <summary>
    /// Returns the match length in ms that Update stores when the finish countdown ends.
    /// </summary>
    public static int gettime()//おそらく総時間をほかのscene(clear)で使いたかっただけ
    {
        return totaltime;
    }
    public static int getyournumber()//自分がchara1かchara2か(0-1)
    {
        return yournumberstatic;
    }
    /// <summary>
    /// Returns the static array itself, so a caller sees and shares the values gamefinish copied
    /// into it.
    /// </summary>
    public static int[] gethp(int num)//それぞれのhp
    {
        int[] hp;
        if(num==1){
            hp=firsthpstatic;
        }
        else{
            hp=secondhpstatic;
        }
        return hp;
    }
    public static int[] getcharanum(int num)//それぞれのキャラ番号
    {
        int[] charanum;
        if(num==1){
            charanum=firstcharanumstatic;
        }
        else{
            charanum=secondcharanumstatic;
        }
        return charanum;
    }
    public static string[] getcharaname(int num)//それぞれのキャラネーム
    {
        string[] name;
        if(num==1){
            name=firstcharanamestatic;
        }
        else{
            name=secondcharanamestatic;
        }
        return name;
    }
    public static int getlife(int num)//それぞれのlp
    {
        int life;
        if(num==1){
            life=firstlifestatic;
        }
        else{
            life=secondlifestatic;
        }
        return life;
    }
    public static int[] getmaxhp(int num)//それぞれの最大hp
    {
        int[] hp;
        if(num==1){
            hp=firstmaxhpstatic;
        }
        else{
            hp=secondmaxhpstatic;
        }
        return hp;
    }
    //動詞
    void Start()
    {   
        totaltime=0;//battlescene最後に初期化
        //battlesceneのstart関係
        System.Array.Copy(menucontroller.getattackintro(),attackintros,menucontroller.getattackintro().Length);//攻撃の名前
        System.Array.Copy(menucontroller.getmagicintro(),magicintros,menucontroller.getmagicintro().Length);//魔法の名前
        //サウンドの音量を1にして、こちらで設定して、他のオブジェクトに設定したい音量を持たせる。
        //それでみんなの音量が瞬時に変化できる
        sevolume=PlayerPrefs.GetFloat("SEVOLUME",0.5f);
        bgmvolume=PlayerPrefs.GetFloat("BGMVOLUME",0.5f);
        
        effectcontroller=GetComponent<damageeffectcontroller>();
        this.characterspritereturner=GetComponent<characterspritereturner>();
        // Damage totals are static, so they carry over between scenes; they are cleared here
        // before any match, online or offline, counts again.
        firstdamage=0;
        seconddamage=0;
        if(!menucontroller.getoffline()){//オンラインで
            secontroller.PlayOneShot(matchstartse);
            // The two frame bars widen to 3600 while the matching panel grows, each over 0.5 s.
            bmwaku1.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3600,10),0.5f);
            bmwaku2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3600,10),0.5f);
            matchingback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(250,250),0.5f);
            // DOTween.To animates the field through the getter and setter from its current value
            // down to 0 over 0.5 s.
            DOTween.To (() => matchingtextspacing, (n) => matchingtextspacing = n, 0, 0.5f);
            DOTween.To (() => searchingforenemyspacing, (n) => searchingforenemyspacing = n, 0, 0.5f);
            // Online play turns offline mode off before matching begins.
            PhotonNetwork.OfflineMode=false;

                matching();
        }
        else{//オフラインで
            
            offlinestarttime=-500f;

            if(menucontroller.getpractice())
            {
                //練習用ウィンドウ出す処理
                practicewindow.transform.localPosition = new Vector3(380,333,0);
            }

            if(menucontroller.gettutorial())
            {
                //チュートリアルのウィンドウを出す処理
                tutorial.SetActive(true);
                tutorialwindow.transform.localPosition = new Vector3(500,290,0);
            }

            // Offline mode makes the local room at once (OnConnectedToMaster, then OnJoinedRoom),
            // which loads and spawns player 1, so matching() is not called offline.
            PhotonNetwork.OfflineMode=true;
            // Loads the CPU's stats into side 2 on every client; the display name is "TUTORIAL" in
            // the tutorial and "CPU" otherwise.
            photonView.RPC("statusload",RpcTarget.AllBuffered,2,menucontroller.getcharanumcpu(),menucontroller.gethpcpu(),menucontroller.getmpcpu(),menucontroller.getatkcpu(),menucontroller.getdefcpu(),menucontroller.getmpwcpu(),menucontroller.getbspcpu(),menucontroller.getneedmpcpu(),menucontroller.getcharanamecpu(),menucontroller.gettutorial()?"TUTORIAL":"CPU",menucontroller.getjobcpu(),0,menucontroller.getattacknamecpu(),menucontroller.getmagicnamecpu());
            // secondcharanumber[0] is read at this call, after statusload has been issued for side
            // 2.
            photonView.RPC("spawncharacter",RpcTarget.AllBuffered,2,secondcharanumber[0]);
        }

        
        
    }

    /// <summary>
    /// Server time of the previous frame, used to get each frame's step.
    /// </summary>
    int lasttimestamp;//前フレームのサーバー時刻
    /// <summary>
    /// Stays false until the first Update, so the first step is 0 and not the whole timestamp.
    /// </summary>
    bool clockstarted;
    /// <summary>
    /// Boosts queued for the next skill. The queue runs from 0 up to the side's current boost count
    /// and is cleared whenever the menu leaves or sends a skill.
    /// </summary>
    int boostreserve;//予約したboost
    /// <summary>
    /// With a boost-speed status of 100, one boost takes 160000 / 100 = 1600 ms of charging.
    /// </summary>
    int boostchargepoint = 160000;//boost1つに要るカウント(bsp×ms)

    void Update()
    {
        // ServerTimestamp is an int in ms that wraps. Plain int subtraction, which is unchecked by
        // default in C#, still gives the right difference across the wrap.
        int now = PhotonNetwork.ServerTimestamp;
        int dt = clockstarted ? now - lasttimestamp : 0;
        lasttimestamp = now;
        clockstarted = true;

        // gamestarttime is negative before the match. From 0 on, it counts elapsed match ms, and
        // it stops once the finish countdown starts.
        if (gamestarttime >= 0 && gamefinishtime < 0)
        {
            gamestarttime += dt;
        }
        // cooltime is indexed by side minus 1; while it is above 0, that side cannot act.
        for (int i = 0; i < 2; i++)
        {
            if (cooltime[i] > 0)
            {
                cooltime[i] -= dt;
            }
        }

        // A change the local player chose runs here when its 1000 ms delay ends. It is skipped if
        // the match has finished by then.
        if (changetime > 0)
        {
            changetime -= dt;
            if (changetime <= 0 && gamefinishtime < 0)
            {
                changefromoutside(yournumber, changenum);
            }
        }
        // Same delayed change for the CPU on side 2. Both timers count only while above 0, so a
        // negative value means nothing is pending.
        if (changetimecpu > 0)
        {
            changetimecpu -= dt;
            if (changetimecpu <= 0 && gamefinishtime < 0)
            {
                changefromoutside(2, changenumcpu);
            }
        }

        // A kill point of 1 or 2 gives exactly one knockout this frame, because knockout sets it
        // back to 0. Any other value is ignored.
        for (int k = 1; k <= 2; k++)
        {
            if (firstkillpoint == k && gamefinishtime < 0)
            {
                knockout(1);
            }
            if (secondkillpoint == k && gamefinishtime < 0)
            {
                knockout(2);
            }
        }
        if (firstkilltime > 0)
        {
            firstkilltime -= dt;
            // Fires once, on the frame the timer crosses 4300, 1000 ms after knockout set it to
            // 5300. Example: 4310 minus a step of 20 gives 4290, which is at most 4300, and 4290 +
            // 20 is above 4300. Only side 1's own client sends it, or the local client offline.
            if (firstkilltime <= 4300 && firstkilltime + dt > 4300 && firstlife > 0 && gamefinishtime < 0 && (yournumber == 1 || menucontroller.getoffline()))
            {
                changefromoutside(1, 1, true);
            }
        }
        if (secondkilltime > 0)
        {
            secondkilltime -= dt;
            // Same as above for side 2. Offline, the one local client also brings in the CPU's
            // next character.
            if (secondkilltime <= 4300 && secondkilltime + dt > 4300 && secondlife > 0 && gamefinishtime < 0 && (yournumber == 2 || menucontroller.getoffline()))
            {
                changefromoutside(2, 1, true);
            }
        }

        // Status expiry and burn ticks run before boost charge in each frame.
        statusupkeep(dt);
        boostcharge(1, dt);
        boostcharge(2, dt);

        if (firstguardboosttime > 0)
        {
            // The guard boost timer falls 10 units per ms, so 10000 units last 1000 ms. It ends
            // the boost only if guard point is still 3.
            firstguardboosttime -= dt * 10;
            if (firstguardboosttime <= 0 && firstguardpoint == 3)
            {
                guardboostend(1);
            }
        }
        if (secondguardboosttime > 0)
        {
            secondguardboosttime -= dt * 10;
            if (secondguardboosttime <= 0 && secondguardpoint == 3)
            {
                guardboostend(2);
            }
        }

        // gamefinish sets 7000 ms. Pinning the value to 0 stops this branch from running again,
        // and the >= 0 tests elsewhere keep the match stopped.
        if (gamefinishtime > 0)
        {
            gamefinishtime -= dt;
            if (gamefinishtime <= 0)
            {
                gamefinishtime = 0;
                // Stored before the scene load, so gettime can give it in the result scene.
                totaltime = Mathf.Max(gamestarttime, 0);
                PhotonNetwork.Disconnect();
                SceneManager.LoadScene("resultscene");
            }
        }

        // Input is read after the clocks, so a cooldown that ends in this frame already lets the
        // player act.
        commandinput();
        screenupdate();
    }

    void commandinput()
    {
        // Only the local side's arrays are read; hp[0] and mp[0] belong to the active character.
        int[] hp = yournumber == 1 ? firsthp : secondhp;
        int[] mp = yournumber == 1 ? firstmp : secondmp;
        int[] needmp = yournumber == 1 ? firstneedmp : secondneedmp;
        int boost = yournumber == 1 ? firstboost : secondboost;
        // No input is taken before the start, after the finish, while cooling, while the active
        // character is down, or while a change is pending.
        if (gamestarttime < 0 || gamefinishtime >= 0 || cooltime[yournumber - 1] > 0 || hp[0] <= 0 || changetime > 0)
        {
            return;
        }

        if (commandpage == 1)//メインのボード
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                secontroller.PlayOneShot(cursorse);
                // Up opens the attack list (page 2) and right opens the magic list (page 3). The
                // cursor starts on the middle of the three skills.
                commandpage = Input.GetKeyDown(KeyCode.UpArrow) ? 2 : 3;
                chosenskill = 1;
                boostreserve = 0;
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                secontroller.PlayOneShot(cursorse);
                commandpage = 4;
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Left enters guard at once, with no cursor sound, and tells every client this
                // side is guarding.
                commandpage = 5;
                photonView.RPC("guardset", RpcTarget.AllViaServer, yournumber);
            }
        }
        else if (commandpage == 2 || commandpage == 3)//ATTACK,MAGICの技リスト
        {
            // These bounds keep chosenskill between 0 and 2.
            if (Input.GetKeyDown(KeyCode.UpArrow) && chosenskill > 0)
            {
                secontroller.PlayOneShot(cursorse);
                chosenskill--;
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow) && chosenskill < 2)
            {
                secontroller.PlayOneShot(cursorse);
                chosenskill++;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) && boostreserve < boost)
            {
                secontroller.PlayOneShot(boostse);
                boostreserve++;
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                secontroller.PlayOneShot(cancelse);
                commandpage = 1;
                boostreserve = 0;
            }
            else if (Input.GetKeyDown(KeyCode.Space))
            {
                // Only magic checks the cost, against the active character's mp. When mp is short,
                // the menu stays open.
                if (commandpage == 3 && mp[0] < needmp[chosenskill])
                {
                    secontroller.PlayOneShot(cancelse);
                    return;
                }
                secontroller.PlayOneShot(decidese);
                // The three RPCs are sent in this order: the boost spend, then the skill, then the
                // action animation.
                photonView.RPC("boostactivate", RpcTarget.AllViaServer, yournumber, boostreserve);
                photonView.RPC("callskill", RpcTarget.AllViaServer, yournumber, chosenskill, commandpage - 1, boostreserve);
                // Attacks map to action 1 to 3 and magic to 4 to 6. For example, magic page 3 with
                // chosenskill 2 gives 2 + 1 + 3 = 6.
                photonView.RPC("actiontrigger", RpcTarget.AllViaServer, chosenskill + 1 + (commandpage - 2) * 3, yournumber);
                commandpage = 1;
                boostreserve = 0;
            }
        }
        else if (commandpage == 4)//CHANGE
        {
            // Left picks bench slot 1 and right picks bench slot 2; up backs out.
            int n = 0;
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                n = 1;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                n = 2;
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                secontroller.PlayOneShot(cancelse);
                commandpage = 1;
            }
            // A bench slot with 0 hp is refused with the cancel sound.
            if (n != 0 && hp[n] > 0)
            {
                secontroller.PlayOneShot(decidese);
                prechangefromoutside(yournumber, n);
                // The change itself runs in Update 1000 ms later, and input is blocked until then.
                changetime = 1000;
                changenum = n;
                commandpage = 1;
            }
            else if (n != 0)
            {
                secontroller.PlayOneShot(cancelse);
            }
        }
        else if (commandpage == 5)//GUARD
        {
            // Spends one boost from the local count, and every client then applies the guard
            // boost.
            if (Input.GetKeyDown(KeyCode.UpArrow) && boost >= 1)
            {
                if (yournumber == 1)
                {
                    firstboost--;
                }
                else
                {
                    secondboost--;
                }
                photonView.RPC("guardboost", RpcTarget.AllViaServer, yournumber);
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                commandpage = 1;
                photonView.RPC("guardreset", RpcTarget.AllViaServer, yournumber);
            }
        }
    }

    /// <summary>
    /// Takes one life from a side whose kill point was set, starts its 5300 ms knockout timer, and
    /// either ends the match or brings in bench slot 1.
    /// </summary>
    void knockout(int place)
    {
        int life;
        if (place == 1)
        {
            firstkillpoint = 0;
            firstlife--;
            firstkilltime = 5300;
            life = firstlife;
        }
        else
        {
            secondkillpoint = 0;
            secondlife--;
            secondkilltime = 5300;
            life = secondlife;
            // A negative value cancels any CPU change still pending, because Update only counts
            // values above 0.
            changetimecpu = -5000;
        }
        if (place == yournumber)
        {
            commandpage = 1;
            boostreserve = 0;
            // Clears the local menu and cancels the local player's pending change in the same way.
            changetime = -5000;
        }
        // At 0 lives the match ends and no replacement is brought in.
        if (life <= 0)
        {
            gamefinish();
            return;
        }
        // Only the knocked-out side's own client, or the local client offline, sends the guard
        // reset and starts the replacement. The swap itself completes at the 4300 mark in Update.
        if (yournumber == place || menucontroller.getoffline())
        {
            if (getguard(place) != 10)
            {
                photonView.RPC("guardreset", RpcTarget.AllViaServer, place);
            }
            prechangefromoutside(place, 1, true);
        }
    }

    void gamefinish()
    {
        // Starts the 7000 ms countdown that Update uses to load the result scene. Page 0 matches
        // no menu page, so input does nothing.
        gamefinishtime = 7000;
        commandpage = 0;
        // Hp is copied element by element into the existing static arrays. Max hp, names and
        // character numbers are assigned, so the statics point to the same arrays.
        System.Array.Copy(firsthp, firsthpstatic, firsthp.Length);
        firstmaxhpstatic = firstmaxhp;
        firstcharanamestatic = firstcharaname;
        firstcharanumstatic = firstcharanumber;
        firstlifestatic = firstlife;
        System.Array.Copy(secondhp, secondhpstatic, secondhp.Length);
        secondmaxhpstatic = secondmaxhp;
        secondcharanamestatic = secondcharaname;
        secondcharanumstatic = secondcharanumber;
        secondlifestatic = secondlife;
        // Both sides are held still through the 7000 ms finish, as OnPlayerLeftRoom does for the
        // side that left.
        cooltime[0] = 99999999;
        cooltime[1] = 99999999;
        // Shrinks the command board and all four commands to nothing over 0.24 s.
        commandboard.transform.DOScale(new Vector3(0.0f, 0.0f, 1f), 0.24f).SetEase(Ease.Linear);
        for (int i = 0; i < 4; i++)
        {
            commands[i].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f).SetEase(Ease.InSine);
        }
    }

    /// <summary>
    /// Adds one side's boost-speed status times the step to its count, and turns every 160000 of
    /// count into one boost, up to 5.
    /// </summary>
    void boostcharge(int place, int dt)
    {
        int[] hp = place == 1 ? firsthp : secondhp;
        // There is no charge before the start, after the finish, while the active character is
        // down, or while cooling, unless coolboostcheck allows charging during cooldown.
        if (gamestarttime < 0 || gamefinishtime >= 0 || hp[0] <= 0 || (cooltime[place - 1] > 0 && !coolboostcheck(place)))
        {
            return;
        }
        if (place == 1)
        {
            firstboostcount += getstatus(4, 1) * dt;
            // At most one boost is gained per frame, and any count above 160000 carries over.
            // Example: a count of 170000 gives one boost and leaves 10000.
            if (firstboostcount >= boostchargepoint && firstboost < 5)
            {
                firstboostcount -= boostchargepoint;
                firstboost++;
                if (yournumber == 1)
                {
                    secontroller.PlayOneShot(boostgetse);
                }
            }
            // At 5 boosts the count is zeroed, so no progress is kept while the side is full.
            if (firstboost >= 5)
            {
                firstboost = 5;
                firstboostcount = 0;
            }
        }
        else
        {
            secondboostcount += getstatus(4, 2) * dt;
            if (secondboostcount >= boostchargepoint && secondboost < 5)
            {
                secondboostcount -= boostchargepoint;
                secondboost++;
                if (yournumber == 2)
                {
                    secontroller.PlayOneShot(boostgetse);
                }
            }
            if (secondboost >= 5)
            {
                secondboost = 5;
                secondboostcount = 0;
            }
        }
    }

    /// <summary>
    /// Ends a side's guard boost: it sets that side's guard point from 3 to 6 and shrinks its boost
    /// guard object.
    /// </summary>
    void guardboostend(int place)
    {
        secontroller.PlayOneShot(boostguardremovese);
        GameObject boostguard = place == 1 ? firstboostguard : secondboostguard;
        if (place == 1)
        {
            firstguardpoint = 6;
        }
        else
        {
            secondguardpoint = 6;
        }
        if (boostguard != null)
        {
            boostguard.transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f).SetEase(Ease.InSine);
        }
        // Only the owning player's screen shows the guard boost texts, so only that screen fades
        // them out.
        if (yournumber == place)
        {
            boostedguardtext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
            boostguardtimetext.GetComponent<Text>().DOFade(0f, 0.24f).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// Each kind of status has its own arrays for each side. Every call counts down that kind's ten
    /// slots by the same step.
    /// </summary>
    void statusupkeep(int dt)
    {
        statustime(1, firstatkuptime, firstatkup, firstatkupname, firstatkupobj, dt);
        statustime(2, secondatkuptime, secondatkup, secondatkupname, secondatkupobj, dt);
        statustime(1, firstatkdowntime, firstatkdown, firstatkdownname, firstatkdownobj, dt);
        statustime(2, secondatkdowntime, secondatkdown, secondatkdownname, secondatkdownobj, dt);
        statustime(1, firstdefuptime, firstdefup, firstdefupname, firstdefupobj, dt);
        statustime(2, seconddefuptime, seconddefup, seconddefupname, seconddefupobj, dt);
        statustime(1, firstdefdowntime, firstdefdown, firstdefdownname, firstdefdownobj, dt);
        statustime(2, seconddefdowntime, seconddefdown, seconddefdownname, seconddefdownobj, dt);
        statustime(1, firstmpwuptime, firstmpwup, firstmpwupname, firstmpwupobj, dt);
        statustime(2, secondmpwuptime, secondmpwup, secondmpwupname, secondmpwupobj, dt);
        statustime(1, firstmpwdowntime, firstmpwdown, firstmpwdownname, firstmpwdownobj, dt);
        statustime(2, secondmpwdowntime, secondmpwdown, secondmpwdownname, secondmpwdownobj, dt);
        statustime(1, firstbspuptime, firstbspup, firstbspupname, firstbspupobj, dt);
        statustime(2, secondbspuptime, secondbspup, secondbspupname, secondbspupobj, dt);
        statustime(1, firstbspdowntime, firstbspdown, firstbspdownname, firstbspdownobj, dt);
        statustime(2, secondbspdowntime, secondbspdown, secondbspdownname, secondbspdownobj, dt);
        statustime(1, firstcountertime, firstcounterrate, firstcountername, firstcounterobj, dt);
        statustime(2, secondcountertime, secondcounterrate, secondcountername, secondcounterobj, dt);
        // Paralysis and cool boost hold no value, so none is passed to clear.
        statustime(1, firstmahitime, null, firstmahiname, firstmahiobj, dt);
        statustime(2, secondmahitime, null, secondmahiname, secondmahiobj, dt);
        statustime(1, firstcoolboosttime, null, firstcoolboostname, firstcoolboostobj, dt);
        statustime(2, secondcoolboosttime, null, secondcoolboostname, secondcoolboostobj, dt);
        // Burn has no name array but passes its tick span, so statustime also deals its damage.
        statustime(1, firstyakedotime, firstyakedodamage, null, firstyakedoobj, dt, firstyakedospan);
        statustime(2, secondyakedotime, secondyakedodamage, null, secondyakedoobj, dt, secondyakedospan);
    }

    /// <summary>
    /// Counts one kind's ten slots down. A slot in use (its icon index is never 0) ends when its time
    /// goes below 0: its value and name are cleared and its icon is hidden, which also frees it for
    /// statuschange. With a span, the burn damage is dealt each time the time passes a multiple of
    /// the span, sent once by the burned side's client (or offline).
    /// </summary>
    void statustime(int place, int[] time, int[] value, string[] name, int[] obj, int dt, int[] span = null)
    {
        for (int i = 0; i < 10; i++)
        {
            // A slot whose time is below 0 is idle, and it is skipped without counting.
            if (time[i] < 0)
            {
                continue;
            }
            // The time before the step is compared by integer division. Example: span 1000 and
            // time 2050 with a step of 100 gives 2050/1000 = 2 against 1950/1000 = 1, so one tick
            // is dealt. A crossing from 50 to -50 gives 0 both times and deals no tick.
            if (span != null && span[i] > 0 && obj[i] != 0 && time[i] / span[i] != (time[i] - dt) / span[i] && (yournumber == place || menucontroller.getoffline()))
            {
                photonView.RPC("calldamage", RpcTarget.AllViaServer, place, 30, value[i], "火傷ダメージ");
                photonView.RPC("attackhit", RpcTarget.AllViaServer, place, value[i]);
            }
            // A slot with time left but icon index 0 keeps counting down until it goes idle, and
            // nothing is cleared.
            time[i] -= dt;
            // The slot ends on the step that takes its time below 0, and the side's count of shown
            // effects drops by one.
            if (time[i] < 0 && obj[i] != 0)
            {
                if (value != null)
                {
                    value[i] = 0;
                }
                if (name != null)
                {
                    name[i] = "";
                }
                if (place == 1)
                {
                    firsteffects[obj[i]].SetActive(false);
                    firsteffectcount--;
                }
                else
                {
                    secondeffects[obj[i]].SetActive(false);
                    secondeffectcount--;
                }
                obj[i] = 0;
            }
        }
    }

}
