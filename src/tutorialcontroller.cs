/*
 * Drives a timed, scripted tutorial dialogue. Each frame Update builds a timeline value from the
 * game manager's start time plus offsets, and when that value passes the threshold for the current
 * step (actcode), it advances the step and has textcall type out the next line with a voice clip.
 * Awake picks which of the two scripts runs from the menu. The S key first finishes a line that is
 * still typing; otherwise it clears the text and raises skiptime so the timeline reaches nexttime.
 * Some steps also shake the window, slide an effect image in or out, or jump ahead by adding to
 * both actcode and increasetime, and the last step of each script returns to the menu.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//チュートリアルの進行（セリフ表示とか）を操る人です。
public class tutorialcontroller : MonoBehaviour
{
    //セリフをしゃべるAudio Sourceです。
    public AudioSource secontroller;
    //セリフをしゃべる際に再生する音源です。
    public AudioClip serifuse;

    //ゲームの管理者です。
    public gamemanager manager;
        
    //チュートリアルの種類を見れる奴。0で初級。1で中級編。
    int tutorialnum;
    //どこまで進行したかを見る用。
    int actcode;
    //チュートリアルの経過時間をずらすための変数。先に飛ばしたり、同じ場面で待たせたりするのに使います。
    int increasetime;
    //チュートリアルをスキップしたら、起きる時間を調整するための変数。スキップするとこの変数に経過時間分プラスされるので、そんで次の時間が来たらテキストを表示ーみたいな感じ。
    int skiptime;

    //奴がしゃべる時のテキストを表示させるための奴。これがnullでない時に、Sキーを押したり、喋り終わったりしたときに消滅する。
    Sequence tweenseq;

    //チュートリアル画面のオブジェクト
    public GameObject tutorialwindow;
    //チュートリアル用のテキスト画面を持ってくる奴（educatortext）
    public GameObject tutorialtext;
    //実演用の画像を入れる奴。
    public GameObject effectwindow;
    //これは大人の事情で出来たようなもの、、
    bool exception = false;


    /// <summary>
    /// Read once before Update runs, so the script choice is fixed for the scene. A value other
    /// than 0 or 1 matches no case below, so no line is ever shown.
    /// </summary>
    private void Awake()
    {
        tutorialnum=menucontroller.gettutorialnum();
    }

    /// <summary>
    /// Runs every frame. The step blocks are plain ifs checked in order, each reading the actcode
    /// the one before may have just raised. Thresholds are strict (&gt;), so a step fires only once
    /// time has moved past its value.
    /// </summary>
    private void Update()
    {
        //シーン開始後の場合應じて変数を代入。
        //また、チュートリアル開始後3秒待つから3000を足してるのもポイント。
        var time = manager.gamestarttime+3000+increasetime+skiptime;

        //この中に初級編からやっていきます。
        switch (tutorialnum)
        {
            // Beginner script, steps 0 to 45. Each step raises actcode by one and adds to
            // nexttime, so the S skip knows when the following line is due.
            case 0:
                // nexttime starts at 5000, this step's threshold, so an S press before the first
                // line brings time up to it.
                if (actcode == 0 && time > 5000)
                {
                    actcode+=1;
                    //テキストをしゃべらせる。
                    textcall("<size=16>、、、んぅ、、、眠いなぁ、、なんです、こんな夜中になんのよ、、、</size>",16,0.07f);
                    //次しゃべるまで7秒後に。
                    nexttime += 7000;
                }
                // Every check needs both the exact step and a time, and the step is raised at
                // once. A block therefore cannot run again on later frames, even though its time
                // condition stays true.
                if (actcode == 1 && time > 12000)
                {
                    // DOTween shake of the window: 1 second, strength 10, vibrato 30, randomness
                    // 90, no snapping, fading out. It runs alongside the shouted line typed below.
                    tutorialwindow.transform.DOShakePosition(1f, 10, 30, 90, false, true);
                    nexttime += 7000;
                    actcode += 1;
                    //なんやかんやしゃべらせる処理は`textcall`関数が行う。上のテキストと引数が違います。
                    //引数について
                    //textcall(しゃべらせたいテキスト[, 特殊文字の数, しゃべるスピード])
                    textcall("<size=35>んあぁ！？御客様！？</size><size=0>          </size><size=16>ここここ、これはうちの者てか俺いや私が失礼をおかけいたしましまくってございまして本当に申し訳なく思っておいででございまああああ！！！</size>", 47, 0.04f);
                }
                if (actcode == 2 && time > 19000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    // Tag 33 here offsets the size markup, so those characters add no typing time.
                    textcall("あいやえっとなんでもございませんただいまよりご準備を、、、<size=0>           </size><size=16>ってかもう昼か？それよりえーとこっからなんて言うんだったっけ、、あーそうそう、</size>", 33, 0.07f);
                }

                
                

                if (actcode == 3 && time > 26000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    // From here most lines pass tag 0 and keep the default speed of 0.07.
                    textcall("、、コホン。改めまして、BOOST MASTERS ONLINEへようこそ。私はやm、、いやY、、なんでもございません。",0);
                }
                if (actcode == 4 && time > 33000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("、、んまあ、この格闘技大会「BOOST MASTERS」の運営サイド、の人間あいや棒人間ぐらいの者だと御思いください。",0);
                }
                if (actcode == 5 && time > 40000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("兎にも角にも、本日はこのチュートリアルに御越しくださり感謝申し上げます。",0);
                }
                if (actcode == 6 && time > 47000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("本日も含め、チュートリアルでは実習を伴う項目が多くございます。なので私自身は現在別室にて通信で御話させていただいております。ご了承を。",0);
                }

                if (actcode == 7 && time > 54000)
                {
                    // Adds 8000 rather than 7000 because the next threshold is 62000, 8000 after
                    // 54000. This keeps nexttime on the following step's threshold.
                    nexttime += 8000;
                    actcode += 1;
                    textcall("さて、それでは早速始めていきましょう。まずは画面左をご覧ください。ATTACKとかMAGICとかが見えますよね？",0);
                }
                if (actcode == 8 && time > 62000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("それはクロスコマンドボード(CCB)と言って、それを使って戦闘を進めることができます。",0);
                }
                if (actcode == 9 && time > 69000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("操作は十字キーとスペースキーのみです。ぜーんぶそれらを使って操作できます。簡単でしょう？",0);
                }

                if (actcode == 10 && time > 76000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("さて、では一個ずつ解説させて頂きます。まずは「ATTACK」。上キーを押してみてください。",0);
                }
                if (actcode == 11 && time > 83000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("なんか、、こう、三つのコマンドが出て来ましたね。それらがATTACK技です。",0);
                }
                if (actcode == 12 && time > 90000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("各技は上下キーで選択ができ、スペースキーで発動できます。左キーでもとのウィンドウに戻れます。",0);
                }
                if (actcode == 13 && time > 97000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("試しに発動してみましょう。一番上の「単射」を上キーで選択してスペースで発動です！",0);
                }
                if (actcode == 14 && time > 104000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    // Tag 16 covers the inline size markup in this line.
                    textcall("・・・どうです？発動できました？えーと、大人の事情<size=13>（実装めんどい）</size>でこちらから上手くいったか確認できないんです、、",16);
                }
                if (actcode == 15 && time > 111000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("さて、技を発動したら各技に設定された時間分「COOLTIME」になります。その時間中はあらゆる行動ができません。",0);
                }
                if (actcode == 16 && time > 118000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("COOLTIMEが終わったらまたコマンドを発動できるようになります。どんどん攻め立ててやりましょう。",0);
                }

                if (actcode == 17 && time > 125000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("はい次。MAGICです。右キーを押してください。さっきと同じようなコマンドが出てくると思います。",0);
                }
                if (actcode == 18 && time > 132000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("それらはMAGIC技。MPを消費して発動します。MPないと発動できないのでご注意を。",0);
                }
                if (actcode == 19 && time > 139000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("操作はATTACKと同じです。では、一番下の「炎弾」を発動してみましょう。下キー選択、スペース発動です！",0);
                }
                if (actcode == 20 && time > 146000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("、、、どうです？うまくいきました？うまくいったなら、画面上にこんなマークが出たと思います。",0);
                    // Slides the effect image to local x 0 over half a second and shows
                    // effectsprites[0] in it, so the player sees the burn mark being described.
                    effectwindow.transform.DOLocalMoveX(0f, 0.5f);
                    effectwindow.GetComponent<Image>().sprite = effectsprites[0];
                }

                if (actcode == 21 && time > 153000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("これは「火傷」。一定時間毎に一定ダメージを与えるデバフです。", 0);
                }
                if (actcode == 22 && time > 160000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("バフ・デバフは画面上部分に表示されます。詳しい種類はチュートリアル画面の情報編にて御覧頂けます。", 0);
                }
                if (actcode == 23 && time > 167000)
                {
                    nexttime += 7000;
                    // Slides the effect image back to local x 400 over half a second, undoing step
                    // 20 before the BOOST part starts.
                    effectwindow.transform.DOLocalMoveX(400f, 0.5f);
                    actcode += 1;
                    textcall("、、、、さてここで、画面左上、「BOOST」と書かれた場所に御注目ください。これが今作の鍵、<size=35>BOOSTです！</size>",16);
                }
                if (actcode == 24 && time > 174000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("BOOSTはコマンドが選択できる時間中、つまり「行動していない時間」にのみ増えます。上限は5です。",0);
                }
                if (actcode == 25 && time > 181000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("そしてBOOSTを使用することで、、技の威力をアップさせることができます！試しにやってみましょう！",0);
                }
                if (actcode == 26 && time > 188000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("ATTACKを選択して、先ほどと同じく「単射」を選んでください。まだスペースキーは押さないで！",0);
                }
                if (actcode == 27 && time > 195000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("そこで右キーを押してみてください。すると、BOOST×1と表示されます！",0);
                }
                if (actcode == 28 && time > 202000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("そこから追加で右キーを押すと、BOOST使用量を増やせます。貯まってる分だけのBOOSTを使ってみましょう！",0);
                }
                if (actcode == 29 && time > 209000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("今の状態は予約状態であり、その状態でスペースを押すとBOOSTを実際に使用して技を発動します。さあ、発動しましょう！",0);
                }
                if (actcode == 30 && time > 216000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("、、、どうです？ダメージが先ほどと比べだいぶ増えたでしょう？これがBOOSTの力です！",0);
                }
                if (actcode == 31 && time > 223000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("BOOST MASTERSは、このBOOSTを貯め、威力の高い攻撃をぶつける、そのような立ち回りが御勧めです！", 0);
                }
                if (actcode == 32 && time > 230000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("それでは次のコマンド、CHANGEへ移ります。下キーを押してください。",0);
                }
                if (actcode == 33 && time > 237000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("ここでは味方の別キャラと交代できます。右キーで右のキャラ、左キーで左のキャラです。",0);
                }
                if (actcode == 34 && time > 244000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("交代時には2秒間のCOOLTIMEが挟まります。隙に注意してくださいね。",0);
                }
                // Step 34 left nexttime at 251000, but this threshold is 250000. Adding 6000 here
                // brings nexttime to 257000, step 36's threshold again.
                if (actcode == 35 && time > 250000)
                {
                    nexttime += 6000;
                    actcode += 1;
                    textcall("では実際に交代してみましょう。キーを押すだけで交代できますよ。",0);
                }
                // Step 36 is shown in two passes. The first pass sets exception, shows a line and
                // takes 7000 off increasetime, so time just past 257000 falls to about 250000. The
                // same condition then holds again only about 7000 later. This pass leaves actcode
                // and nexttime unchanged.
                if (actcode == 36 && time > 257000 && !exception)
                {
                    exception = true;
                    textcall("、、、うまくいきました？ところで、先ほどのBOOSTなんですが、実は、キャラ毎に貯まる速度が違います。", 0);
                    increasetime -= 7000;
                }
                else if (actcode == 36 && time > 257000 && exception)
                {
                    // Second pass: actcode finally moves to 37, and nexttime goes from 257000 to
                    // 264000, step 37's threshold.
                    actcode += 1;nexttime += 7000;
                    textcall("BOOSTを貯めたいときはCHANGEを使って貯めやすいキャラに変え、効率的に立ち回りましょう！", 0);
                }
                if (actcode == 37 && time > 264000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("最後に御紹介いたしますは「GUARD」。左キーを押してください。",0);
                }
                if (actcode == 38 && time > 271000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("キャラが防御の構えを取り、ダメージを軽減します。また、上キーを押してみてください！",0);
                }
                if (actcode == 39 && time > 278000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("BOOSTを1使用して3秒間だけ「B-GUARD」を張ります。さらにダメージが軽減されます！",0);
                }
                if (actcode == 40 && time > 285000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("下キーを押すとガードを解き、元のコマンド画面に戻ります。ダメージを受ける瞬間にうまく守りましょう！",0);
                }

                if (actcode == 41 && time > 292000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("、、、さて、以上で基本の操作説明は終わりです。最後に勝利、敗北条件を。",0);
                }
                if (actcode == 42 && time > 299000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("参加キャラは合計三体、相手のキャラを全員倒せば勝利です。逆に味方三体がやられたら敗北です。",0);
                }
                if (actcode == 43 && time > 306000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("よし！以上で初級編のチュートリアルは終了です！まずはこれで、CPU戦にでも行ってみてはいかがでしょうか？",0);
                }
                if (actcode == 44 && time > 313000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    textcall("基本操作に慣れたら、情報編もご覧くださいね～。ではお元気で～！！",0);
                }
                // The final step raises actcode to 46, which no check matches, so gotomenu is
                // called only once.
                if (actcode == 45 && time > 320000)
                {
                    nexttime += 7000;
                    actcode += 1;
                    manager.gotomenu();
                }
                break;
                
            // Intermediate script. It uses the same 5000, 12000 and 19000 opening timing. Steps 7
            // and 27 skip numbers by adding to actcode and increasetime together.
            case 1:
                if (actcode == 0 && time > 5000)
                {
                    actcode += 1;
                    textcall("<size=16>、、、んぅ、、、眠いなぁ、、なんでしょうか、昨日の夜は忙しかったからもちっと寝させ、、、</size>",16);
                }
                if (actcode == 1 && time > 12000)
                {
                    // Same shake as the beginner script, timed with the shouted line.
                    tutorialwindow.transform.DOShakePosition(1f, 10, 30, 90, false, true);
                    actcode += 1;
                    textcall("<size=35>ひゃあぁ！？お、御客様！？</size><size=0>          </size><size=16>いやもうまたなんかこう勤務中に居眠りしてすいませんでして御ざいましてクビだけはご勘弁をよろしく御願いしまあしたあああああ！！！！</size>", 47, 0.04f);
                }
                if (actcode == 2 && time > 19000)
                {
                    actcode += 1;
                    textcall("、、、げほんげほん、すいません。ただいまより開始いたしますんで少々御待ちを、、、<size=0>           </size><size=16>ま～た寝てまったよくっそ～、んで今度はなんて言うんだっけ台本忘れた、、、あ、あった！</size>", 33, 0.07f);
                }

                
                

                if (actcode == 3 && time > 26000)
                {
                    actcode += 1;
                    textcall("、、、さて、本日はチュートリアル中級編にお越し頂き有難う御座います。戦闘の基本スタイルには慣れて頂いたでしょうか？", 0);
                }
                if (actcode == 4 && time > 33000)
                {
                    actcode += 1;
                    textcall("今回は戦闘におけるステータスやバフ・デバフ、さらにメニュー画面の各モードについて説明いたします。少々長くなるかも知れませんがご了承を。", 0);
                }
                if (actcode == 5 && time > 40000)
                {
                    actcode += 1;
                    textcall("ではまず各ステータスについて説明いたしましょう。メニュー画面にあるTEAM BUILDモードにはもう行かれましたか？",0);
                }
                if (actcode == 6 && time > 47000)
                {
                    actcode += 1;
                    textcall("そこに行って頂けると御わかりになると思いますが、様々なステータスに困惑すると思います。ATK,DEF,MPW,BSP,ASP等々、、、。",0);
                }
                if (actcode == 7 && time > 54000)
                {
                    // Jumps from step 7 to step 17 and adds 63000 to increasetime. Time just past
                    // 54000 becomes just past 117000, so step 17's threshold of 124000 comes about
                    // 7000 later, the usual gap.
                    actcode += 10;increasetime += 63000;
                    textcall("それらは、実はメニュー画面のチュートリアルモードで上キーを押して頂けると一覧が表示されています！是非ご覧ください。", 0);
                }
                // Steps 8 to 16 never match in this script because step 7 jumps past them.
                if (actcode == 17 && time > 124000)
                {
                    actcode += 1;
                    textcall("さて、次はジョブについて解説いたしましょう。",0);
                }
                if (actcode == 18 && time > 131000)
                {
                    actcode += 1;
                    textcall("ジョブはそのキャラの役割を大まかに示すもので、全部で4つあります。それぞれ説明いたしましょう。",0);
                }
                if (actcode == 19 && time > 138000)
                {
                    actcode += 1;
                    // The tags passed in this group (17, 18, 20, 20) offset the color markup in
                    // each line.
                    textcall("その1：「<color=red>ATTACKER</color>」です。ATTACKERはATTACK技による攻撃を得意とします。単純に火力が高いので、扱いやすいです。", 17);
                }
                if (actcode == 20 && time > 145000)
                {
                    actcode += 1;
                    textcall("その2：「<color=blue>TANK</color>」です。TANKはHPやDEFが高く、敵の攻撃を受けるのに適しています。敵が強い攻撃を撃ってきたときにすかさずCHANGEです。", 18);
                }
                if (actcode == 21 && time > 152000)
                {
                    actcode += 1;
                    textcall("その3：「<color=purple>WIZARD</color>」です。WIZARDはMPWが高く、トリッキーなMAGIC技を得意とします。使いこなせばとても強いキャラになることでしょう。", 20);
                }
                if (actcode == 22 && time > 159000)
                {
                    actcode += 1;
                    textcall("その4：「<color=orange>BOOSTER</color>」です。BOOSTERはBSPが高く、BOOSTを貯めやすいです。大技を放つ前はこのキャラに変え、BOOSTを貯めてから放ちましょう。", 20);
                }
                if (actcode == 23 && time > 166000)
                {
                    actcode += 1;
                    textcall("ふぅ。以上がジョブ紹介です。以上を踏まえた基本的な立ち回りとしては、まずはBOOSTERでBOOSTを貯め、敵の攻撃に対してはTANKで受け流します。", 0);
                }
                if (actcode == 24 && time > 173000)
                {
                    actcode += 1;
                    textcall("その流れでBOOSTを貯め、最後にATTACKERやWIZARDに交代して一気にたたみかける！これが勝利のコツです。", 0);
                }
                if (actcode == 25 && time > 180000)
                {
                    actcode += 1;
                    textcall("逆に、攻撃する際はまずBOOSTERを狙うのが御勧めです！敵の流れを断ち切り、戦況を有利に傾けることができます！", 0);
                }
                if (actcode == 26 && time > 187000)
                {
                    actcode += 1;
                    textcall("さて、次に説明するのは「バフ・デバフ」です。これらも実は～～、、、", 0);
                }
                if (actcode == 27 && time > 194000)
                {
                    // Same kind of jump: 27 becomes 39, and 194000 plus 77000 gives 271000. That
                    // leaves the usual 7000 until step 39's threshold of 278000.
                    actcode += 12; increasetime += 77000;
                    textcall("メニュー画面のチュートリアルモードで上キーを押して頂けると一覧が表示されるのです！是非ご覧くださいね。", 0);
                }

                // Steps 28 to 38 are skipped by the jump above, so this is the next line after
                // step 27.
                if (actcode == 39 && time > 278000)
                {
                    actcode += 1;
                    textcall("なお、バフデバフにもBOOSTによる威力の増加は発生しますが、中には威力がないデバフもあり、それらは代わりに効果時間が延びます。", 0);
                }
                if (actcode == 40 && time > 285000)
                {
                    actcode += 1;
                    textcall("その例が麻痺とCOOL-BOOSTです。また、ダメージシールドはBOOSTを使うとシールド値が増えます。", 0);
                }
                if (actcode == 41 && time > 292000)
                {
                    actcode += 1;
                    textcall("さて、そろそろ中級編チュートリアルも終わりですが、最後にメニュー画面の各モードを御紹介します。", 0);
                }
                if (actcode == 42 && time > 299000)
                {
                    actcode += 1;
                    textcall("まずは「LEAGUE MATCH」。ネットワーク対戦で、世界の誰かと対戦できます。LEAGUE POINT(LP)という数値があり、勝敗に応じ変動します。", 0);
                }
                if (actcode == 43 && time > 306000)
                {
                    actcode += 1;
                    textcall("LPの多さに応じてLPを表示する色(LP COLOR)が変わるので、腕前の上昇を実感してくださいね。", 0);
                }
                if (actcode == 44 && time > 313000)
                {
                    actcode += 1;
                    textcall("また、LPの変動量は相手とのLP差(格上ならLPがより上がる)、またLP COLOR(上位の色だと上がりにくい、そして勝ち方でも変わります。", 0);
                }
                if (actcode == 45 && time > 320000)
                {
                    actcode += 1;
                    textcall("勝ち方というのは、戦闘終了時に勝った側の残りキャラ数によって変わります。2体残して勝てば2倍、味方が誰も倒れなければ「PERFECT」で3倍です。",0);
                }
                if (actcode == 46 && time > 327000)
                {
                    actcode += 1;
                    textcall("もちろん逆もしかりですので、惨敗には注意しましょう。以上がLEAGUE MATCHの紹介です。",0);
                }
                if (actcode == 47 && time > 334000)
                {
                    actcode += 1;
                    textcall("続きまして、「COMPUTER MATCH」。その名の通り、LP変動なしで気軽にCPUと戦闘できます。", 0);
                }
                if (actcode == 48 && time > 341000)
                {
                    actcode += 1;
                    textcall("・・・ですが、あんまり実はCPUが強くないので、慣れれば結構楽に勝てます。慣れるまでの練習相手として御使いください。", 0);
                }
                if (actcode == 49 && time > 348000)
                {
                    actcode += 1;
                    textcall("次です。「TEAM BUILD」。チームキャラの変更や、チーム名を変えたり、キャラの順番（誰が最初に出撃するか）を変えたりできます。", 0);
                }
                if (actcode == 50 && time > 355000)
                {
                    actcode += 1;
                    textcall("またそこで、各キャラのステータスや、各技の紹介、キャラの説明なども閲覧できます。編成にお役立てください。", 0);
                }
                if (actcode == 51 && time > 362000)
                {
                    actcode += 1;
                    textcall("そして次は、「PRACTICE MODE」。今画面にいるロボかかしを使っていくらでも練習ができます。リセットもできますしいつでも退出できます。", 0);
                }
                if (actcode == 52 && time > 369000)
                {
                    actcode += 1;
                    // Tag 16 offsets the size markup around the aside.
                    textcall("また、そこでは連続して攻撃を当てるとコンボが記録され、コンボダメージとそのコンボ中のDPSを計測できます。<size=14>実はそんなに役に立たないんですが、、</size>",16);
                }
                if (actcode == 53 && time > 376000)
                {
                    actcode += 1;
                    textcall("次に行きましょう。次は「TUTORIAL」。今やってるこれです。以上。", 0);
                }
                if (actcode == 54 && time > 383000)
                {
                    actcode += 1;
                    textcall("次は「STATISTICS」です。戦績などを表示してくれます。そんだけです。自分を振り返りたいときにご覧ください。", 0);
                }
                if (actcode == 55 && time > 390000)
                {
                    actcode += 1;
                    textcall("ラス2です。次は「OPTION」。音量設定など様々な設定ができます。貴方好みのゲームにしてくださいね。", 0);
                }
                if (actcode == 56 && time > 397000)
                {
                    actcode += 1;
                    textcall("ラストは「CREDIT」。クレジットを紹介するだけです。こんな説明いる？", 0);
                }
                if (actcode == 57 && time > 404000)
                {
                    actcode += 1;
                    // A faster speed of 0.04 is used for this closing line.
                    textcall("以上で中級編は終了です。お疲れ様でした！！" ,0, 0.04f);
                }
                if (actcode == 58 && time > 411000)
                {
                    actcode += 1;
                    textcall("これだけの知識があればまあLEAGUE MATCHに潜っても戦えるでしょう！では私は貴方がオンラインの戦いに慣れて、",0);
                }
                if (actcode == 59 && time > 418000)
                {
                    actcode += 1;
                    textcall("チュートリアル上級編に御越し頂くことを心待ちにしております！ではさらば！有難う御座いました！！！",0);
                }
                if (actcode == 60 && time > 425000)
                {
                    actcode += 1;
                    // actcode becomes 61, past every check in this case, so gotomenu runs once.
                    manager.gotomenu();
                }
                break;
        }

        // Checked each frame after the step logic, whichever script is running.
        if (Input.GetKeyDown(KeyCode.S))
        {
            // While a line is still typing, a press stops the voice, jumps the sequence to its end
            // and drops the reference. It then returns, so the same press does not also skip
            // ahead.
            if (tweenseq != null)
            {
                secontroller.Stop();
                tweenseq.Complete();
                tweenseq = null;
                return;
            }
            // With nothing typing, a press clears the text box. If the next line is still ahead,
            // it adds the remaining gap to skiptime so time lands on nexttime. For example, with
            // nexttime 12000 and time 8000, skiptime grows by 4000, and since thresholds use >,
            // the due line fires as soon as time moves past 12000.
            tutorialtext.GetComponent<Text>().text = "";
            if (nexttime > time)
            {
                skiptime += nexttime - time;
            }
        }
    }
    /// <summary>
    /// The timeline value at which the next line is due, read by the S skip. It starts at 5000, the
    /// first threshold. The beginner steps then mostly keep it equal to the following step's
    /// threshold, for example step 0 lifts it to 12000, step 1's threshold.
    /// </summary>
    int nexttime = 5000;

    /// <summary>
    /// Sprites for the effect image. Step 20 of the beginner script shows index 0.
    /// </summary>
    public Sprite[] effectsprites = new Sprite[10];

    //textcallでわざわざテキストを消しているのは、過去に不具合があった気がするから、、
    public void textcall(string text, int tag = 0, float textspeed = 0.07f) 
    {
        // The box is emptied before the sequence is built, so the typing tween starts from an
        // empty text.
        tutorialtext.GetComponent<Text>().text = "";
        // Each call starts a new sequence and stores it in tweenseq. The S key and the closing
        // callback check this field to tell whether a line is still typing.
        tweenseq = DOTween.Sequence();
        // Typing takes (length − tag) × speed seconds, linear, so the markup characters counted by
        // tag add no time. For example, a 50-character string with tag 16 at 0.07 takes 34 × 0.07
        // = 2.38 seconds.
        tweenseq.Append(tutorialtext.GetComponent<Text>().DOText(text, (text.Length - tag) * textspeed).SetEase(Ease.Linear));
        // When typing ends, the voice clip is stopped and tweenseq is cleared, so the next S press
        // skips ahead instead of finishing a line.
        tweenseq.AppendCallback(() => { secontroller.Stop(); tweenseq = null;return;});
        // The voice clip plays alongside the typing and is cut off by the closing callback or by
        // the S key.
        secontroller.PlayOneShot(serifuse);
    }
}
