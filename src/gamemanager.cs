using UnityEngine;
using Photon.Pun;
using TMPro;
using UnityEngine.UI;
using Photon.Chat;
using DG.Tweening;
public partial class gamemanager : MonoBehaviourPunCallbacks
{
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
    /// <summary>
    /// Static so that other scenes can read the names through getname after this object is gone.
    /// </summary>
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
    /// Any num other than 1 returns side 2, so callers must pass 1 or 2 and not the 0-1 value from
    /// getyournumber().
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
    /// <summary>
    /// Any num other than 1 returns side 2's total damage.
    /// </summary>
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
    /// <summary>
    /// Any num other than 1 returns side 2's lp.
    /// </summary>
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
    public static int gettime()//おそらく総時間をほかのscene(clear)で使いたかっただけ
    {
        return totaltime;
    }
    /// <summary>
    /// Returns 0 or 1, unlike the other getters, which take 1 or 2.
    /// </summary>
    public static int getyournumber()//自分がchara1かchara2か(0-1)
    {
        return yournumberstatic;
    }
    /// <summary>
    /// Returns the static array itself, not a copy, so changes made by a caller also change the
    /// stored hp.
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
    /// <summary>
    /// Returns the stored array itself; any num other than 1 means side 2.
    /// </summary>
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
    /// <summary>
    /// Returns the stored array itself; any num other than 1 means side 2.
    /// </summary>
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
        int lp;
        if(num==1){
            lp=firstlifestatic;
        }
        else{
            lp=secondlifestatic;
        }
        return lp;
    }
    /// <summary>
    /// Returns the stored array itself; any num other than 1 means side 2.
    /// </summary>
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
        // Reset on every battle start, so gettime() only reports the battle that is running.
        totaltime=0;//battlescene最後に初期化
        //battlesceneのstart関係
        System.Array.Copy(menucontroller.getattackintro(),attackintros,menucontroller.getattackintro().Length);//攻撃の名前
        // The same length rule applies to magicintros.
        System.Array.Copy(menucontroller.getmagicintro(),magicintros,menucontroller.getmagicintro().Length);//魔法の名前
        //サウンドの音量を1にして、こちらで設定して、他のオブジェクトに設定したい音量を持たせる。
        //それでみんなの音量が瞬時に変化できる
        sevolume=PlayerPrefs.GetFloat("SEVOLUME",0.5f);
        bgmvolume=PlayerPrefs.GetFloat("BGMVOLUME",0.5f);
        
        if(!menucontroller.getoffline()){//オンラインで
            secontroller.PlayOneShot(matchstartse);
            // Damage totals are static, so they carry over between scenes; they are cleared here
            // before an online match counts again.
            firstdamage=0;
            seconddamage=0;
            // Both frame bars widen to 3600 by 10 over 0.5 s. The tweens start before matching()
            // and keep running while it does.
            bmwaku1.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3600,10),0.5f);
            bmwaku2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(3600,10),0.5f);
            matchingback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(250,250),0.5f);
            // Animates the spacing fields down to 0 over 0.5 s, so the text letters close up in
            // step with the frame animation.
            DOTween.To (() => matchingtextspacing, (n) => matchingtextspacing = n, 0, 0.5f);
            DOTween.To (() => searchingforenemyspacing, (n) => searchingforenemyspacing = n, 0, 0.5f);
            // These components are only fetched in the online branch, so offline play must not
            // rely on effectcontroller or characterspritereturner from here.
            effectcontroller=GetComponent<damageeffectcontroller>();
            this.characterspritereturner=GetComponent<characterspritereturner>();
            // Set from the same flag that chose this branch, so it is false whenever this line
            // runs.
            PhotonNetwork.OfflineMode=menucontroller.getoffline();


            // Only reached inside the online branch, after getoffline() was already false, so this
            // CPU setup never runs here as written; the CPU is loaded only by the tutorial path
            // below.
            if(menucontroller.getoffline())
            {
                // AllBuffered keeps the call in the room buffer, so a player who joins later still
                // receives slot 2's status before spawncharacter.
                photonView.RPC("statusload",RpcTarget.AllBuffered,2,menucontroller.getcharanumcpu(),menucontroller.gethpcpu(),menucontroller.getmpcpu(),menucontroller.getatkcpu(),menucontroller.getdefcpu(),menucontroller.getmpwcpu(),menucontroller.getbspcpu(),menucontroller.getneedmpcpu(),menucontroller.getcharanamecpu(),"CPU",menucontroller.getjobcpu(),0,menucontroller.getattacknamecpu(),menucontroller.getmagicnamecpu());
                // Must follow statusload, because it reads secondcharanumber[0], which that call
                // fills in.
                photonView.RPC("spawncharacter",RpcTarget.AllBuffered,2,secondcharanumber[0]);
            }

                matching();
        }
        else{//オフラインで
            
            // The offline start time begins at -500 rather than 0.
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
                // Moves the tutorial window into view at (500, 290) after the tutorial object is
                // turned on.
                tutorialwindow.transform.localPosition = new Vector3(500,290,0);
                // Called directly rather than by RPC, so only this client loads the tutorial
                // opponent into slot 2 with the display name "TUTORIAL".
                statusload(2,menucontroller.getcharanumcpu(),menucontroller.gethpcpu(),menucontroller.getmpcpu(),menucontroller.getatkcpu(),menucontroller.getdefcpu(),menucontroller.getmpwcpu(),menucontroller.getbspcpu(),menucontroller.getneedmpcpu(),menucontroller.getcharanamecpu(),"TUTORIAL",menucontroller.getjobcpu(),0,menucontroller.getattacknamecpu(),menucontroller.getmagicnamecpu());
            }
        }

        
        
    }

}
