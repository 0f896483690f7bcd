/*
 * Shows the result screen after a match. Start reads the finished match from gamemanager and adds
 * win, loss, perfect and damage counts to PlayerPrefs. It then schedules a fixed timeline of
 * DOTween delayed calls that reveal names, drain the HP bars, mark knockouts, build the league
 * point change and show the match stats. The lambdas write shared fields (the effect HP arrays,
 * yourlife, enemylife, getlp, yourlpeffect), and Update reads them every frame to redraw bars and
 * texts and to pick the LP tier, whose multipliers and gauge bounds the later steps then use. When
 * the last step sets cangonext, pressing Space plays the exit animation and loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Photon.Pun;
using Photon.Chat;
using Photon.Realtime;
using Cinemachine;

/// <summary>
/// Needs a characterspritereturner on the same GameObject, because Start fetches it with
/// GetComponent and the name reveal uses it for the icons.
/// </summary>
public class resultcontroller : MonoBehaviour
{
    /// <summary>
    /// secontroller plays every sound effect here, and calling Stop on it cuts any one-shot that is
    /// still playing.
    /// </summary>
    public AudioSource secontroller, bgmcontroller;

    /// <summary>
    /// yourlp is the stored league total, read at 3.7 s and rewritten at 6.4 s. getlp is the point
    /// change being built and shown. enemylp is the opponent's points from gamemanager.
    /// lpgaugeunder and lpgaugerange are the lower bound and the width of the current LP tier, both
    /// set by Update.
    /// </summary>
    int yournumber/*1p=1, 2p=2*/, yourlp, getlp, enemylp, lpgaugeunder, lpgaugerange;
    /// <summary>
    /// yourlpeffect is the displayed LP. It starts at -1 so that Update leaves the LP text alone
    /// until the count-up begins. The lives start at 3 and lose one for each knocked-out character
    /// in Start's delayed calls, so they end as the number of survivors.
    /// </summary>
    int yourlpeffect = -1, yourlife = 3, enemylife = 3;
    /// <summary>
    /// Win and loss multipliers for the current LP tier. Update overwrites them every frame, so
    /// these starting values of 1 last only until the first frame.
    /// </summary>
    float lpwinrate = 1, lploserate = 1;
    /// <summary>
    /// colorchangespacingcharacter is tweened and copied to the tier-up text each frame. delay is
    /// the extra seconds a tier-up animation adds, which pushes the stats and the prompt later.
    /// </summary>
    float colorchangespacingcharacter, delay;
    /// <summary>
    /// Starting character spacing for the two exit texts. Both are tweened to 0 after Space is
    /// pressed and applied in Update.
    /// </summary>
    float bereadyspacing = -70, gamespacing = -80;

    /// <summary>
    /// Maximum HP for each character slot, used as the divisor for the HP bar fill in Update.
    /// </summary>
    public int[] firstmaxhp = new int[3], secondmaxhp = new int[3];
    /// <summary>
    /// Final HP for each slot after the match. A value at or below 0 marks a knocked-out character.
    /// </summary>
    public int[] firsthp = new int[3], secondhp = new int[3];
    /// <summary>
    /// Displayed HP for each slot. It starts at maximum HP and is tweened down to the final HP, so
    /// the bars drain from full.
    /// </summary>
    public int[] firsteffecthp = new int[3], secondeffecthp = new int[3];
    /// <summary>
    /// Character numbers for each slot, passed to characterspritereturner to position each icon.
    /// </summary>
    public int[] firstcharanumber = new int[3], secondcharanumber = new int[3];

    /// <summary>
    /// iswin sets the sign of the LP change and its text color. cangonext turns true only in the
    /// last timeline step and is cleared on the first Space press, so the exit runs once.
    /// </summary>
    bool iswin, cangonext;

    public GameObject[] characters = new GameObject[3];
    public GameObject[] bmoboards = new GameObject[3];
    public GameObject[] yourstatusbars = new GameObject[3];
    public GameObject[] enemystatusbars = new GameObject[3];
    public GameObject[] yourhpbars = new GameObject[3];
    public GameObject[] enemyhpbars = new GameObject[3];
    public GameObject[] yourhptexts = new GameObject[3];
    public GameObject[] enemyhptexts = new GameObject[3];
    public GameObject[] yourcharactertexts = new GameObject[3];
    public GameObject[] enemycharactertexts = new GameObject[3];
    public GameObject[] youricons = new GameObject[3];
    public GameObject[] enemyicons = new GameObject[3];
    public GameObject[] youriconbacks = new GameObject[3];
    public GameObject[] enemyiconbacks = new GameObject[3];
    /// <summary>
    /// Prefabs indexed by the character numbers from menucontroller.getcharanum(). One is
    /// instantiated into each of the three bmoboards.
    /// </summary>
    public GameObject[] characterobjects = new GameObject[12];

    public GameObject waku, waku2, wakutext, wakutext2, youwinback, youloseback, youwintext, youlosetext, yournametext, enemynametext, yourlifetext, enemylifetext;
    /// <summary>
    /// lpchangetext, lpadjusttext, lpcoloradjusttext and lpperfectadjusttext slide in at 4.2, 4.7,
    /// 5.0 and 5.5 s, one for each step of the LP calculation.
    /// </summary>
    public GameObject lptext, lpvaluetext, nextlpbar, lpchangetext, lpadjusttext, lpcoloradjusttext, lpperfectadjusttext, backblack, backblack2;
    /// <summary>
    /// statsbar slides in carrying the time and damage figures. spacetonext holds the prompt that
    /// enables leaving.
    /// </summary>
    public GameObject yourwindow, enemywindow, colorchangewindow, colorchangetext, timetext, causeddamagetext, receiveddamagetext, statsbar, spacetonext;
    public GameObject readyforthenext, gametext, gameback;
    /// <summary>
    /// Eight frame pieces that are moved apart on exit: indexes 0 to 3 move up and 4 to 7 move
    /// down.
    /// </summary>
    public GameObject[] bmwaku = new GameObject[8];
    /// <summary>
    /// Set in Start with GetComponent. It supplies the icon sprites and their positions.
    /// </summary>
    characterspritereturner characterspritereturner;

    /// <summary>
    /// wintext and losetext go on the life counters according to the outcome. lpspecialmaterial
    /// replaces lpnormalmaterial on the LP value from 10000 points.
    /// </summary>
    public Material wintext, losetext, lpnormalmaterial, lpspecialmaterial;
    public AudioClip scenemovese, movese, gaugese, ganse, movese2, holyse, decidese;

    // Use this for initialization
    void Start()
    {

        //シーン開始SE
        secontroller.PlayOneShot(scenemovese);

        // Either 1 or 2. It decides which of gamemanager's two sides is shown as yours, and which
        // hp array feeds your bars.
        yournumber = gamemanager.getyournumber();


        //firsthpをコピーをつくって、effecthp配列に二つ同じ配列を持たせる。
        firstcharanumber = gamemanager.getcharanum(1);
        secondcharanumber = gamemanager.getcharanum(2);
        // Array.Copy fills the fixed three-slot arrays, so the tweens below change these copies
        // and not gamemanager's arrays. The effect arrays start from maximum HP, not final HP,
        // which is what lets the bars animate downward.
        System.Array.Copy(gamemanager.gethp(1), firsthp, gamemanager.gethp(1).Length);
        System.Array.Copy(gamemanager.gethp(2), secondhp, gamemanager.gethp(2).Length);
        System.Array.Copy(gamemanager.getmaxhp(1), firstmaxhp, gamemanager.getmaxhp(1).Length);
        System.Array.Copy(gamemanager.getmaxhp(2), secondmaxhp, gamemanager.getmaxhp(2).Length);
        System.Array.Copy(gamemanager.getmaxhp(1), firsteffecthp, gamemanager.getmaxhp(1).Length);
        System.Array.Copy(gamemanager.getmaxhp(2), secondeffecthp, gamemanager.getmaxhp(2).Length);

        //キャラのspriteの取得用
        characterspritereturner = GetComponent<characterspritereturner>();

        // You win when your own side still has life left at the end. The else branch handles a
        // loss and mirrors each step with the other banner, window colors and counters.
        if ((yournumber == 1 && gamemanager.getlife(1) != 0) || (yournumber == 2 && gamemanager.getlife(2) != 0))
        {
            // The banner grows into place over 0.5 s. Update reads its height of 20 as the font
            // size and spacing of the result text, so the text grows along with it.
            youwinback.transform.DOLocalMove(new Vector3(-10f, -10f, 0f), 0.5f).SetEase(Ease.InSine);
            youwinback.transform.DOLocalRotate(new Vector3(0f, 0f, -15f), 0.5f).SetEase(Ease.InSine);
            youwinback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(523.9f, 20f), 0.5f).SetEase(Ease.InSine);
            // The unused banner is pushed far off-screen rather than disabled.
            youloseback.transform.localPosition = new Vector3(100000f, 0f, 0f);

            yourwindow.GetComponent<Image>().color = new Color(1.0000f, 0.8745f, 0.5411f, 1.0000f);
            enemywindow.GetComponent<Image>().color = new Color(0.6235f, 0.400f, 0.6784f, 1.0000f);

            yourlifetext.GetComponent<TextMeshProUGUI>().fontMaterial = wintext;
            enemylifetext.GetComponent<TextMeshProUGUI>().fontMaterial = losetext;

            // Offline CPU matches keep separate counters for each cpulevel by appending the level
            // to the key. Online matches use the league keys.
            if (menucontroller.getoffline() == true)
            {
                PlayerPrefs.SetInt("PLAYEDCOMPUTERMATCH" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + menucontroller.cpulevel.ToString(), 0) + 1);
                PlayerPrefs.SetInt("COMPUTERWIN" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERWIN" + menucontroller.cpulevel.ToString(), 0) + 1);
                // A perfect win means your side finished with all 3 lives.
                if ((yournumber == 1 && gamemanager.getlife(1) == 3) || (yournumber == 2 && gamemanager.getlife(2) == 3))
                {
                    PlayerPrefs.SetInt("COMPUTERPERFECT" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERPERFECT" + menucontroller.cpulevel.ToString(), 0) + 1);
                }
            }
            else
            {
                // League counters have no level suffix, so all online matches share one set.
                PlayerPrefs.SetInt("PLAYEDLEAGUEMATCH", PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH", 0) + 1);
                PlayerPrefs.SetInt("LEAGUEWIN", PlayerPrefs.GetInt("LEAGUEWIN", 0) + 1);
                if ((yournumber == 1 && gamemanager.getlife(1) == 3) || (yournumber == 2 && gamemanager.getlife(2) == 3))
                {
                    PlayerPrefs.SetInt("LEAGUEPERFECT", PlayerPrefs.GetInt("LEAGUEPERFECT", 0) + 1);
                }
            }
            iswin = true;//リーグポイント計算で使用
        }
        else
        {
            youloseback.transform.DOLocalMove(new Vector3(-10f, -10f, 0f), 0.5f).SetEase(Ease.InSine);
            youloseback.transform.DOLocalRotate(new Vector3(0f, 0f, -15f), 0.5f).SetEase(Ease.InSine);
            youloseback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(523.9f, 20f), 0.5f).SetEase(Ease.InSine);
            youwinback.transform.localPosition = new Vector3(100000f, 0f, 0f);

            enemywindow.GetComponent<Image>().color = new Color(1.0000f, 0.8745f, 0.5411f, 1.0000f);
            yourwindow.GetComponent<Image>().color = new Color(0.6235f, 0.400f, 0.6784f, 1.0000f);

            yourlifetext.GetComponent<TextMeshProUGUI>().fontMaterial = losetext;
            enemylifetext.GetComponent<TextMeshProUGUI>().fontMaterial = wintext;

            if (menucontroller.getoffline() == true)
            {
                PlayerPrefs.SetInt("PLAYEDCOMPUTERMATCH" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("PLAYEDCOMPUTERMATCH" + menucontroller.cpulevel.ToString(), 0) + 1);
                PlayerPrefs.SetInt("COMPUTERLOSE" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERLOSE" + menucontroller.cpulevel.ToString(), 0) + 1);
                // Counts losses in which the opponent kept all 3 lives.
                if ((yournumber == 1 && gamemanager.getlife(2) == 3) || (yournumber == 2 && gamemanager.getlife(1) == 3))
                {
                    PlayerPrefs.SetInt("COMPUTER03LOSE" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTER03LOSE" + menucontroller.cpulevel.ToString(), 0) + 1);
                }
            }
            else
            {
                PlayerPrefs.SetInt("PLAYEDLEAGUEMATCH", PlayerPrefs.GetInt("PLAYEDLEAGUEMATCH", 0) + 1);
                PlayerPrefs.SetInt("LEAGUELOSE", PlayerPrefs.GetInt("LEAGUELOSE", 0) + 1);
                if ((yournumber == 1 && gamemanager.getlife(2) == 3) || (yournumber == 2 && gamemanager.getlife(1) == 3))
                {
                    PlayerPrefs.SetInt("LEAGUE03LOSE", PlayerPrefs.GetInt("LEAGUE03LOSE", 0) + 1);
                }
            }
            iswin = false;//リーグポイント計算で使用
        }

        // Adds this match's damage to running totals. The code treats getdamage(n) as damage dealt
        // by side n, so caused and received swap when you are player 2.
        if (menucontroller.getoffline() == true)
        {
            if (yournumber == 1)
            {
                PlayerPrefs.SetInt("COMPUTERCAUSEDDAMAGE" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERCAUSEDDAMAGE" + menucontroller.cpulevel.ToString(), 0) + gamemanager.getdamage(1));
                PlayerPrefs.SetInt("COMPUTERRECEIVEDDAMAGE" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERRECEIVEDDAMAGE" + menucontroller.cpulevel.ToString(), 0) + gamemanager.getdamage(2));
            }
            else
            {
                PlayerPrefs.SetInt("COMPUTERCAUSEDDAMAGE" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERCAUSEDDAMAGE" + menucontroller.cpulevel.ToString(), 0) + gamemanager.getdamage(2));
                PlayerPrefs.SetInt("COMPUTERRECEIVEDDAMAGE" + menucontroller.cpulevel.ToString(), PlayerPrefs.GetInt("COMPUTERRECEIVEDDAMAGE" + menucontroller.cpulevel.ToString(), 0) + gamemanager.getdamage(1));
            }
        }
        else
        {
            if (yournumber == 1)
            {
                PlayerPrefs.SetInt("LEAGUECAUSEDDAMAGE", PlayerPrefs.GetInt("LEAGUECAUSEDDAMAGE", 0) + gamemanager.getdamage(1));
                PlayerPrefs.SetInt("LEAGUERECEIVEDDAMAGE", PlayerPrefs.GetInt("LEAGUERECEIVEDDAMAGE", 0) + gamemanager.getdamage(2));
            }
            else
            {
                PlayerPrefs.SetInt("LEAGUECAUSEDDAMAGE", PlayerPrefs.GetInt("LEAGUECAUSEDDAMAGE", 0) + gamemanager.getdamage(2));
                PlayerPrefs.SetInt("LEAGUERECEIVEDDAMAGE", PlayerPrefs.GetInt("LEAGUERECEIVEDDAMAGE", 0) + gamemanager.getdamage(1));
            }
        }

        // The two frames and the black backing rotate to the same -15 degree slant as the banner,
        // while their labels and the backing squash to zero height.
        waku.transform.DOLocalMove(new Vector3(-10f, -21f, 0f), 0.5f).SetEase(Ease.InSine);
        waku.transform.DOLocalRotate(new Vector3(0f, 0f, -15f), 0.5f).SetEase(Ease.InSine);
        waku.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1063.1f, 2f), 0.5f).SetEase(Ease.InSine);
        wakutext.transform.DOScaleY(0f, 0.5f);

        waku2.transform.DOLocalMove(new Vector3(-10f, 1f, 0f), 0.5f).SetEase(Ease.InSine);
        waku2.transform.DOLocalRotate(new Vector3(0f, 0f, -15f), 0.5f).SetEase(Ease.InSine);
        waku2.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1063.1f, 2f), 0.5f).SetEase(Ease.InSine);
        wakutext2.transform.DOScaleY(0f, 0.5f);

        backblack.transform.DOScaleY(0f, 0.5f).SetEase(Ease.InSine);
        backblack2.transform.DORotate(new Vector3(0f, 0f, -15f), 0.5f).SetEase(Ease.InSine);
        backblack.transform.DORotate(new Vector3(0f, 0f, -15f), 0.5f).SetEase(Ease.InSine);

        // Both branches build the three 3D models from menucontroller.getcharanum(), the local
        // selection. They differ only in which hp array and which gamemanager side feed the "your"
        // and "enemy" widgets.
        if (yournumber == 1)
        {
            for (var i = 0; i < 3; i++)
            {
                // Replaces the object in the slot with a fresh instance parented to its board,
                // with rotation reset and a per-character offset taken from getcharacterpos.
                Destroy(characters[i]);
                characters[i] = Instantiate(characterobjects[menucontroller.getcharanum()[i]]);
                characters[i].transform.SetParent(bmoboards[i].transform);
                characters[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                // Your own characters are scaled by 1.16, for player 2 as well.
                characters[i].transform.localScale = new Vector3(1.16f * characters[i].transform.localScale.x, 1.16f * characters[i].transform.localScale.y, 1f);

                characters[i].transform.localPosition = getcharacterpos(menucontroller.getcharanum()[i]);

                // A C# for loop shares one i across all iterations. Without this copy, every
                // delayed lambda would read i after the loop had ended, when it equals 3.
                var ii = i;
                // Each knockout fires at 2.0, 2.2 or 2.4 s, just as that slot's bar finishes
                // draining. It shakes the bar and the life counter, tints the icon back red and
                // takes one life. All of these land before the 5.5 s step reads the lives.
                if (firsthp[i] <= 0)
                {
                    DOVirtual.DelayedCall(2.0f + 0.2f * i, () =>
                    {
                        secontroller.PlayOneShot(ganse);
                        yourstatusbars[ii].transform.DOShakePosition(0.4f, 5.0f, 20, 90, false, true);
                        youriconbacks[ii].GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
                        // Completing any running tween on the counter first means a second
                        // knockout starts its shake from rest instead of stacking on the earlier
                        // one.
                        yourlifetext.transform.DOComplete();
                        yourlifetext.transform.DOShakePosition(0.5f, 5.0f, 20, 90, false, true);
                        yourlife--;
                    });
                }

                if (secondhp[i] <= 0)
                {
                    DOVirtual.DelayedCall(2.0f + 0.2f * i, () =>
                    {
                        secontroller.PlayOneShot(ganse);
                        enemystatusbars[ii].transform.DOShakePosition(0.4f, 5.0f, 20, 90, false, true);
                        enemyiconbacks[ii].GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
                        enemylifetext.transform.DOComplete();
                        enemylifetext.transform.DOShakePosition(0.5f, 5.0f, 20, 90, false, true);
                        enemylife -= 1;
                    });
                }
            }
            // At 0.5 s the names scramble in, and the icons get their sprites at native size,
            // positioned per character.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                yournametext.GetComponent<Text>().DOText(gamemanager.getname(1), 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);
                enemynametext.GetComponent<Text>().DOText(gamemanager.getname(2), 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);

                for (int i = 0; i < 3; i++)
                {
                    yourcharactertexts[i].GetComponent<Text>().DOText(gamemanager.getcharaname(1)[i], 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);
                    enemycharactertexts[i].GetComponent<Text>().DOText(gamemanager.getcharaname(2)[i], 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);

                    youricons[i].GetComponent<Image>().sprite = characterspritereturner.returnsprite(gamemanager.getcharanum(1)[i]);
                    youricons[i].GetComponent<Image>().SetNativeSize();
                    youricons[i].transform.localPosition = characterspritereturner.returnspritepos(firstcharanumber[i], false);

                    enemyicons[i].GetComponent<Image>().sprite = characterspritereturner.returnsprite(gamemanager.getcharanum(2)[i]);
                    enemyicons[i].GetComponent<Image>().SetNativeSize();
                    enemyicons[i].transform.localPosition = characterspritereturner.returnspritepos(secondcharanumber[i], false);
                }
            });
        }
        else
        {
            for (var i = 0; i < 3; i++)
            {
                Destroy(characters[i]);
                characters[i] = Instantiate(characterobjects[menucontroller.getcharanum()[i]]);
                characters[i].transform.SetParent(bmoboards[i].transform);
                characters[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                characters[i].transform.localScale = new Vector3(1.16f * characters[i].transform.localScale.x, 1.16f * characters[i].transform.localScale.y, 1f);
                characters[i].transform.localPosition = getcharacterpos(menucontroller.getcharanum()[i]);

                var ii = i;
                // As player 2, your side is gamemanager side 2, so here secondhp drives your
                // status bars and your lives.
                if (secondhp[i] <= 0)
                {
                    DOVirtual.DelayedCall(2.0f + i * 0.2f, () =>
                    {
                        secontroller.PlayOneShot(ganse);
                        yourstatusbars[ii].transform.DOShakePosition(0.4f, 5.0f, 20, 90, false, true);
                        yourlifetext.transform.DOComplete();
                        yourlifetext.transform.DOShakePosition(0.5f, 5.0f, 20, 90, false, true);
                        youriconbacks[ii].GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
                        yourlife -= 1;
                    });
                }

                if (firsthp[i] <= 0)
                {
                    DOVirtual.DelayedCall(2.0f + i * 0.2f, () =>
                    {
                        secontroller.PlayOneShot(ganse);
                        enemystatusbars[ii].transform.DOShakePosition(0.4f, 5.0f, 20, 90, false, true);
                        enemylifetext.transform.DOComplete();
                        enemylifetext.transform.DOShakePosition(0.5f, 5.0f, 20, 90, false, true);
                        enemyiconbacks[ii].GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
                        enemylife -= 1;
                    });
                }
            }

            // The same reveal as above, with sides 1 and 2 swapped.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                yournametext.GetComponent<Text>().DOText(gamemanager.getname(2), 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);
                enemynametext.GetComponent<Text>().DOText(gamemanager.getname(1), 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);

                for (int i = 0; i < 3; i++)
                {
                    yourcharactertexts[i].GetComponent<Text>().DOText(gamemanager.getcharaname(2)[i], 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);
                    enemycharactertexts[i].GetComponent<Text>().DOText(gamemanager.getcharaname(1)[i], 0.5f, true, ScrambleMode.All).SetEase(Ease.Linear);

                    enemyicons[i].GetComponent<Image>().sprite = characterspritereturner.returnsprite(gamemanager.getcharanum(1)[i]);
                    enemyicons[i].GetComponent<Image>().SetNativeSize();
                    enemyicons[i].transform.localPosition = characterspritereturner.returnspritepos(firstcharanumber[i], false);

                    youricons[i].GetComponent<Image>().sprite = characterspritereturner.returnsprite(gamemanager.getcharanum(2)[i]);
                    youricons[i].GetComponent<Image>().SetNativeSize();
                    youricons[i].transform.localPosition = characterspritereturner.returnspritepos(secondcharanumber[i], false);
                }
            });

        }

        // Your window slides in at 0.5 s and the enemy window 0.1 s later.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            yourwindow.transform.DOLocalMoveX(-128, 0.5f);
            secontroller.PlayOneShot(movese);
        });

        DOVirtual.DelayedCall(0.6f, () =>
        {
            enemywindow.transform.DOLocalMoveX(-128, 0.5f);
            secontroller.PlayOneShot(movese);
        });

        // Bars drain one slot at a time at 1.4, 1.6 and 1.8 s, each over 0.6 s. Negative final HP
        // is tweened to 0, so neither the bar nor the number shows below zero.
        for (int i = 0; i < 3; i++)
        {
            var ii = i;
            DOVirtual.DelayedCall(1.4f + i * 0.2f, () =>
            {
                secontroller.PlayOneShot(movese);

                if (firsthp[ii] < 0)
                {
                    DOTween.To(() => firsteffecthp[ii], (int n) => firsteffecthp[ii] = n, 0, 0.6f).SetEase(Ease.Linear);
                }
                else
                {
                    DOTween.To(() => firsteffecthp[ii], (int n) => firsteffecthp[ii] = n, firsthp[ii], 0.6f).SetEase(Ease.Linear);
                }

                if (secondhp[ii] < 0)
                {
                    DOTween.To(() => secondeffecthp[ii], (int n) => secondeffecthp[ii] = n, 0, 0.6f).SetEase(Ease.Linear);
                }
                else
                {
                    DOTween.To(() => secondeffecthp[ii], (int n) => secondeffecthp[ii] = n, secondhp[ii], 0.6f).SetEase(Ease.Linear);
                }
            });
        }

        // League point section. The title appears at 3.4 s, then from 3.7 s comes a chain of
        // steps, each building on the getlp left by the step before. The steps are spaced so that
        // each tween ends before the next one reads getlp.
        DOVirtual.DelayedCall(3.4f, () =>
        {
            lptext.GetComponent<Text>().DOText("LEAGUE POINT", 0.3f, true, ScrambleMode.All);
        });

        DOVirtual.DelayedCall(3.7f, () =>
        {
            secontroller.PlayOneShot(gaugese);

            // The stored total before this match. The change is added to it at 6.4 s.
            yourlp = PlayerPrefs.GetInt("LEAGUEPOINT", 0);

            if (yournumber == 1)
            {
                enemylp = gamemanager.getlp(2);
            }
            else
            {
                enemylp = gamemanager.getlp(1);
            }

            // Counts the displayed LP up from -1 to the stored total over 0.5 s. Update derives
            // the tier, the gauge and the multipliers from this displayed value, so they match the
            // stored total by the 5.0 s multiplier step.
            DOTween.To(() => yourlpeffect, (int n) => yourlpeffect = n, PlayerPrefs.GetInt("LEAGUEPOINT", 0), 0.5f);
        });

        DOVirtual.DelayedCall(4.2f, () =>
        {
            // Stop cuts the gauge sound that is still playing from the count-up.
            secontroller.Stop();
            secontroller.PlayOneShot(movese);

            // The base change is +100 for a win and -100 for a loss, set directly without a tween.
            if (iswin == true)
            {
                getlp = 100;
                lpchangetext.GetComponent<Text>().color = new Color(1f, 0.8753f, 0.5424f, 1f);
            }
            else
            {
                getlp = -100;
                lpchangetext.GetComponent<Text>().color = new Color(0.6235f, 0.400f, 0.6784f, 1f);
            }
            lpchangetext.transform.DOLocalMoveX(-33f, 0.2f);
        });

        DOVirtual.DelayedCall(4.7f, () =>
        {
            secontroller.PlayOneShot(movese2);

            // Integer division truncates toward zero, so a gap under 200 gives no bonus. Example:
            // winning at 6000 against 1000 gives (1000 - 6000) / 200 = -25, clamped to -20, so
            // getlp goes from 100 to 80. The clamps limit only a winner's penalty and a loser's
            // relief: a loser at 6000 against 1000 keeps -25 and goes to -125.
            int lpgapbonus = (enemylp - yourlp) / 200;

            if (lpgapbonus < -20 && iswin == true)
            {
                lpgapbonus = -20;
            }
            if (lpgapbonus > 20 && iswin == false)
            {
                lpgapbonus = 20;
            }

            if (lpgapbonus < 0)
            {
                // A negative value already carries its minus sign, so only the other branch adds a
                // plus.
                lpadjusttext.GetComponent<Text>().DOText("LP差補正" + lpgapbonus.ToString(), 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
            }
            else
            {
                lpadjusttext.GetComponent<Text>().DOText("LP差補正+" + lpgapbonus.ToString(), 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
            }
            // The target is computed now from the base value. This tween ends at 4.9 s, before the
            // next step reads getlp.
            DOTween.To(() => getlp, (int n) => getlp = n, getlp + lpgapbonus, 0.2f);
            lpadjusttext.transform.DOLocalMoveX(98.2f, 0.2f);
        });

        DOVirtual.DelayedCall(5.0f, () =>
        {
            secontroller.PlayOneShot(movese2);

            // Multiplies by the tier rate that Update set from the displayed LP, and the int cast
            // truncates. Example below 1000 LP, where the rates are 2.0 and 0.5: a win worth 100
            // becomes 200, and a loss worth -125 becomes -62.5, truncated toward zero to -62.
            if (iswin == true)
            {
                lpcoloradjusttext.GetComponent<Text>().DOText("LPCOLOR補正×" + lpwinrate.ToString("F1"), 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                DOTween.To(() => getlp, (int n) => getlp = n, (int)(getlp * lpwinrate), 0.2f);
            }
            else
            {
                lpcoloradjusttext.GetComponent<Text>().DOText("LPCOLOR補正×" + lploserate.ToString("F1"), 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                DOTween.To(() => getlp, (int n) => getlp = n, (int)(getlp * lploserate), 0.2f);
            }
            lpcoloradjusttext.transform.DOLocalMoveX(98.2f, 0.2f);
        });

        DOVirtual.DelayedCall(5.5f, () =>
        {

            secontroller.PlayOneShot(movese2);

            // Online only, a finish multiplier is applied: ×3 if you kept all 3 lives, ×3 if the
            // opponent kept all 3, and otherwise × yourlife when it is nonzero, or × enemylife
            // when it is zero. Example: a 2-0 win doubles getlp, and a 0-1 loss multiplies by 1.
            // Offline, getlp goes to 0, so CPU matches never change the stored total.
            if (yourlife == 3 && menucontroller.getoffline() == false)
            {
                lpperfectadjusttext.GetComponent<Text>().color = new Color(0, 1.000f, 0.5764f, 1.000f);
                lpperfectadjusttext.GetComponent<Text>().DOText("PERFECT×3", 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                DOTween.To(() => getlp, (int n) => getlp = n, getlp * 3, 0.2f);
                secontroller.PlayOneShot(holyse);
            }
            else if (enemylife == 3 && menucontroller.getoffline() == false)
            {
                lpperfectadjusttext.GetComponent<Text>().color = new Color(0, 1.000f, 0.5764f, 1.000f);
                lpperfectadjusttext.GetComponent<Text>().DOText("0-3FINISH×3", 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                DOTween.To(() => getlp, (int n) => getlp = n, getlp * 3, 0.2f);
            }
            else if (menucontroller.getoffline() == false)
            {
                lpperfectadjusttext.GetComponent<Text>().color = new Color(0.6415f, 0.6415f, 0.6415f, 1.000f);
                if (yourlife != 0)
                {
                    DOTween.To(() => getlp, (int n) => getlp = n, getlp * yourlife, 0.4f);
                    lpperfectadjusttext.GetComponent<Text>().DOText(yourlife.ToString() + "-" + enemylife.ToString() + " FINISH×" + yourlife.ToString(), 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                }
                else
                {
                    DOTween.To(() => getlp, (int n) => getlp = n, getlp * enemylife, 0.4f);
                    lpperfectadjusttext.GetComponent<Text>().DOText(yourlife.ToString() + "-" + enemylife.ToString() + " FINISH×" + enemylife.ToString(), 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                }
            }
            else if (menucontroller.getoffline() == true)
            {
                lpperfectadjusttext.GetComponent<Text>().DOText("CPU戦×0", 0.2f, true, ScrambleMode.None).SetEase(Ease.Linear);
                DOTween.To(() => getlp, (int n) => getlp = n, 0, 0.4f);
            }
            lpperfectadjusttext.transform.DOLocalMoveX(98.2f, 0.2f);
        });

        DOVirtual.DelayedCall(6.4f, () =>
        {
            secontroller.PlayOneShot(gaugese);

            // Applies the change, clamps the total at 0, saves it, and raises BESTLP when it is
            // beaten. Then getlp counts down to 0 while the displayed LP moves to the new total.
            yourlp += getlp;

            if (yourlp < 0)
            {
                yourlp = 0;
            }

            PlayerPrefs.SetInt("LEAGUEPOINT", yourlp);

            if (yourlp > PlayerPrefs.GetInt("BESTLP", 0))
            {
                PlayerPrefs.SetInt("BESTLP", yourlp);
            }

            // The tier bounds still come from the old displayed value, so this checks whether the
            // new total reaches the top of that tier. Example: from 900 (tier 0 to 1000), a gain
            // of 200 gives 1100. The display stops at 999, the color-change window opens at +1 s,
            // and the count resumes to 1100 at +1.8 s. delay adds those 1.8 s to the later steps.
            if (lpgaugerange + lpgaugeunder <= yourlp)
            {
                delay += 1.8f;
                // Stops the count one point below the threshold so Update keeps the old tier's
                // colors while the window opens. getlp shows the part of the gain still needed to
                // reach it.
                DOTween.To(() => getlp, (int n) => getlp = n, lpgaugerange + lpgaugeunder - 1 - yourlpeffect, 1.0f);
                DOTween.To(() => yourlpeffect, (int n) => yourlpeffect = n, lpgaugerange + lpgaugeunder - 1, 1.0f);
                DOVirtual.DelayedCall(1f, () =>
                {
                    secontroller.Stop();
                    secontroller.PlayOneShot(holyse);
                    colorchangewindow.GetComponent<RectTransform>().DOSizeDelta(new Vector2(397f, 100f), 0.8f).SetEase(Ease.OutExpo);
                    DOTween.To(() => colorchangespacingcharacter, (float n) => colorchangespacingcharacter = n, 54f, 0.8f);
                    // Read while the display is still in the old tier. The window takes the old LP
                    // text color, and the text takes the gauge color, which is the color the next
                    // tier's value uses.
                    colorchangewindow.GetComponent<Image>().color = lpvaluetext.GetComponent<TextMeshProUGUI>().color;
                    colorchangetext.GetComponent<TextMeshProUGUI>().color = nextlpbar.GetComponent<Image>().color;
                });

                // Closes the window and resumes the count from the threshold minus one to the new
                // total.
                DOVirtual.DelayedCall(1.8f, () =>
                {
                    secontroller.PlayOneShot(gaugese);
                    colorchangewindow.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0f, 100f), 0.5f).SetEase(Ease.InSine);
                    DOTween.To(() => yourlpeffect, (int n) => yourlpeffect = n, yourlp, 1.0f);
                    DOTween.To(() => getlp, (int n) => getlp = n, 0, 1.0f);
                });
            }
            else
            {
                DOTween.To(() => yourlpeffect, (int n) => yourlpeffect = n, yourlp, 1.0f);
                DOTween.To(() => getlp, (int n) => getlp = n, 0, 1.0f);
            }
        });

        // The inner call reads delay when the outer one fires at 7.4 s, after the 6.4 s step may
        // have added 1.8. Scheduling 7.4 + delay directly from Start would read delay as 0.
        DOVirtual.DelayedCall(7.4f, () =>
        {
            DOVirtual.DelayedCall(delay, () =>
            {
                // gettime() is divided by 1000 and shown with two decimals.
                timetext.GetComponent<Text>().text = "Time:" + (gamemanager.gettime() / 1000f).ToString("F2");
                secontroller.PlayOneShot(movese);
                if (yournumber == 1)
                {
                    causeddamagetext.GetComponent<Text>().text = gamemanager.getdamage(1).ToString();
                    receiveddamagetext.GetComponent<Text>().text = gamemanager.getdamage(2).ToString();
                }
                else
                {
                    causeddamagetext.GetComponent<Text>().text = gamemanager.getdamage(2).ToString();
                    receiveddamagetext.GetComponent<Text>().text = gamemanager.getdamage(1).ToString();
                }
                statsbar.transform.DOLocalMoveX(373f, 0.5f);
            });
        });

        // The Space prompt, and with it cangonext, come last so that the exit cannot cut into the
        // LP steps.
        DOVirtual.DelayedCall(8.4f, () =>
        {
            DOVirtual.DelayedCall(delay, () =>
            {
                spacetonext.transform.DOLocalMoveX(96.7f, 0.2f);
                spacetonext.GetComponent<Text>().DOText("スペースキーで次へ", 1f, true, ScrambleMode.None);
                cangonext = true;
            });
        });
    }

    // Update is called once per frame
    void Update()
    {
        //HPバー表示
        if (yournumber == 1)
        {
            // Redraws the HP bars every frame from the effect arrays that Start's tweens change.
            // Side 1 fills your bars when you are player 1, and the enemy's bars when you are
            // player 2.
            for (var i = 0; i < 3; i++)
            {
                yourhpbars[i].GetComponent<Image>().fillAmount = (float)firsteffecthp[i] / firstmaxhp[i];
                enemyhpbars[i].GetComponent<Image>().fillAmount = (float)secondeffecthp[i] / secondmaxhp[i];
                yourhptexts[i].GetComponent<Text>().text = firsteffecthp[i].ToString();
                enemyhptexts[i].GetComponent<Text>().text = secondeffecthp[i].ToString();
            }
        }
        else
        {
            for (var i = 0; i < 3; i++)
            {
                enemyhpbars[i].GetComponent<Image>().fillAmount = (float)firsteffecthp[i] / firstmaxhp[i];
                yourhpbars[i].GetComponent<Image>().fillAmount = (float)secondeffecthp[i] / secondmaxhp[i];
                enemyhptexts[i].GetComponent<Text>().text = firsteffecthp[i].ToString();
                yourhptexts[i].GetComponent<Text>().text = secondeffecthp[i].ToString();
            }
        }

        // The result text follows its banner: its spacing and font size both equal the banner
        // height, so they grow until the size tween ends at 20.
        youwintext.GetComponent<TextMeshProUGUI>().characterSpacing = youwinback.GetComponent<RectTransform>().sizeDelta.y;
        youwintext.GetComponent<TextMeshProUGUI>().fontSize = youwinback.GetComponent<RectTransform>().sizeDelta.y;
        youlosetext.GetComponent<TextMeshProUGUI>().characterSpacing = youloseback.GetComponent<RectTransform>().sizeDelta.y;
        youlosetext.GetComponent<TextMeshProUGUI>().fontSize = youloseback.GetComponent<RectTransform>().sizeDelta.y;

        // Shows the lives as the knockout callbacks decrement them.
        yourlifetext.GetComponent<TextMeshProUGUI>().text = yourlife.ToString();
        enemylifetext.GetComponent<TextMeshProUGUI>().text = enemylife.ToString();

        // Resets the LP value to the normal material every frame, so only the branches from 10000
        // up can switch it to the special one.
        lpvaluetext.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;

        // Tier ladder keyed on the displayed LP. Each nested check refines the one before, and the
        // deepest match keeps its values. The thresholds are 1000, 2500, 4000, 5500, 7000, 8500,
        // 10000, 12500 and 15000. Each tier sets the text color, the gauge color (the next tier's
        // text color), the gauge bounds and the rates, with win rates falling and loss rates
        // rising as LP grows. Example: 3000 passes 1000 and 2500 but not 4000, giving bounds 2500
        // and 1500 and rates 1.6 and 0.7.
        if (yourlpeffect >= 1000)
        {
            lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(0.0000f, 1.0000f, 0.1697f, 1.0000f);
            nextlpbar.GetComponent<Image>().color = new Color(1f, 0.9716f, 0.0000f, 1.0000f);
            lpgaugerange = 1500;
            lpgaugeunder = 1000;

            lpwinrate = 1.8f;
            lploserate = 0.6f;

            if (yourlpeffect >= 2500)
            {
                lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(1.0000f, 0.9716f, 0.0000f, 1.0000f);
                nextlpbar.GetComponent<Image>().color = new Color(1.0000f, 0.5356f, 0.0000f, 1.0000f);
                lpgaugerange = 1500;
                lpgaugeunder = 2500;

                lpwinrate = 1.6f;
                lploserate = 0.7f;

                if (yourlpeffect >= 4000)
                {
                    lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(1.0000f, 0.5356f, 0.0000f, 1.0000f);
                    nextlpbar.GetComponent<Image>().color = new Color(1.0000f, 0.1108f, 0.0000f, 1.0000f);
                    lpgaugerange = 1500;
                    lpgaugeunder = 4000;

                    lpwinrate = 1.4f;
                    lploserate = 0.8f;

                    if (yourlpeffect >= 5500)
                    {
                        lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(1.0000f, 0.1108f, 0.0000f, 1.0000f);
                        nextlpbar.GetComponent<Image>().color = new Color(1.0000f, 0.3f, 1.0000f, 1.0000f);
                        lpgaugerange = 1500;
                        lpgaugeunder = 5500;

                        lpwinrate = 1.2f;
                        lploserate = 0.9f;

                        if (yourlpeffect >= 7000)
                        {
                            lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(1.0000f, 0.3f, 1.0000f, 1.0000f);
                            nextlpbar.GetComponent<Image>().color = new Color(0.756f, 0.0000f, 1.0000f, 1.0000f);
                            lpgaugerange = 1500;
                            lpgaugeunder = 7000;

                            lpwinrate = 1.0f;
                            lploserate = 1f;

                            if (yourlpeffect >= 8500)
                            {
                                lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(0.756f, 0.0000f, 1.0000f, 1.0000f);
                                nextlpbar.GetComponent<Image>().color = new Color(0.5566f, 0.324f, 0.097f, 1.0000f);
                                lpgaugerange = 1500;
                                lpgaugeunder = 8500;

                                lpwinrate = 0.9f;
                                lploserate = 1.2f;

                                // From 10000 the tiers widen to 2500 points, and the LP value uses
                                // lpspecialmaterial.
                                if (yourlpeffect >= 10000)
                                {
                                    lpvaluetext.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
                                    lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f, 0.324f, 0.097f, 1.0000f);
                                    nextlpbar.GetComponent<Image>().color = new Color(0.566f, 0.4992f, 0.4992f, 1.0000f);
                                    lpgaugerange = 2500;
                                    lpgaugeunder = 10000;

                                    lpwinrate = 0.8f;
                                    lploserate = 1.4f;

                                    if (yourlpeffect >= 12500)
                                    {
                                        lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(0.566f, 0.4992f, 0.4992f, 1.0000f);
                                        nextlpbar.GetComponent<Image>().color = new Color(0.6603f, 0.5427f, 0.0000f, 1.0000f);
                                        lpgaugerange = 2500;
                                        lpgaugeunder = 12500;

                                        lpwinrate = 0.7f;
                                        lploserate = 1.6f;

                                        // The last tier makes the gauge fully transparent, and its
                                        // bounds put the tier-up threshold at 30000.
                                        if (yourlpeffect >= 15000)
                                        {
                                            lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f, 0.5427f, 0.0000f, 1.0000f);
                                            nextlpbar.GetComponent<Image>().color = new Color(1.0000f, 0.9716f, 0.0000f, 0.0000f);
                                            lpgaugerange = 15000;
                                            lpgaugeunder = 15000;

                                            lpwinrate = 0.5f;
                                            lploserate = 2f;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Below 1000, including the -1 start value. This is a 1000-point tier with the largest
            // win rate and the smallest loss rate.
            lpvaluetext.GetComponent<TextMeshProUGUI>().color = new Color(0f, 0.337f, 1.0000f, 1.0000f);
            nextlpbar.GetComponent<Image>().color = new Color(0.0000f, 1.0000f, 0.1697f, 1.0000f);
            lpgaugerange = 1000;
            lpgaugeunder = 0;

            lpwinrate = 2.0f;
            lploserate = 0.5f;
        }

        // The gauge fill is the displayed LP's progress through the current tier. Example: 3000 in
        // the 2500 tier with range 1500 gives 500 / 1500, about 0.33.
        nextlpbar.GetComponent<Image>().fillAmount = (float)(yourlpeffect - lpgaugeunder) / lpgaugerange;

        // getlp is shown live as its tweens run. A loss value already includes its minus sign.
        if (iswin == true)
        {
            lpchangetext.GetComponent<Text>().text = "WIN+" + getlp.ToString();
        }
        else
        {
            lpchangetext.GetComponent<Text>().text = "LOSE" + getlp.ToString();

            // A loss reduced to 0, as happens offline, reads LOSE-0 instead of LOSE0.
            if (getlp == 0)
            {
                lpchangetext.GetComponent<Text>().text = "LOSE" + "-" + getlp.ToString();
            }
        }

        // Skips the -1 start value, so the five-digit text appears only once the count-up has
        // begun.
        if (yourlpeffect >= 0)
        {
            lpvaluetext.GetComponent<TextMeshProUGUI>().text = yourlpeffect.ToString("D5");
        }

        // These spacings are float fields tweened in Start and on exit, copied to the texts here
        // each frame.
        colorchangetext.GetComponent<TextMeshProUGUI>().characterSpacing = colorchangespacingcharacter;

        readyforthenext.GetComponent<TextMeshProUGUI>().characterSpacing = bereadyspacing;
        gametext.GetComponent<TextMeshProUGUI>().characterSpacing = gamespacing;

        // Works only after the prompt step has set cangonext. Clearing it at once ignores any
        // further presses.
        if (cangonext == true && Input.GetKeyDown(KeyCode.Space))
        {
            secontroller.PlayOneShot(decidese);
            cangonext = false;
            for (var i = 0; i < 8; i++)
            {
                // Pieces 0 to 3 move to y 49, 62, 75 and 88, and pieces 4 to 7 mirror them from
                // -49 down to -88.
                if (i <= 3)
                {
                    bmwaku[i].transform.DOLocalMove(new Vector3(0f, 49 + i * 13, 0), 0.8f).SetEase(Ease.OutExpo);
                }
                else
                {
                    bmwaku[i].transform.DOLocalMove(new Vector3(0f, -49 - (i - 4) * 13, 0), 0.8f).SetEase(Ease.OutExpo);
                }
            }
            // The exit runs in order: the backing resizes, each text slides in at 0.1 s and 0.35 s
            // while its spacing closes to 0, and the menu scene loads at 1 s.
            gameback.transform.GetComponent<RectTransform>().DOSizeDelta(new Vector2(400, 85), 0.1f);
            DOVirtual.DelayedCall(0.1f, () =>
            {
                DOTween.To(() => bereadyspacing, (float n) => bereadyspacing = n, 0f, 0.25f);
                readyforthenext.transform.DOLocalMoveX(127.8f, 0.25f);
            });
            DOVirtual.DelayedCall(0.35f, () =>
            {
                DOTween.To(() => gamespacing, (float n) => gamespacing = n, 0f, 0.5f);
                gametext.transform.DOLocalMoveX(124.1f, 0.5f);
            });

            DOVirtual.DelayedCall(1f, () =>
            {
                SceneManager.LoadScene("menuscene");
            });
        }
    }

    /// <summary>
    /// Returns the local offset for a character model on its board, looked up by character number.
    /// Any number without a case, such as 4 to 11, gets the zero vector.
    /// </summary>
    public static Vector3 getcharacterpos(int charanum)
    {
        Vector3 pos = new Vector3(0, 0, 0);
        switch (charanum)
        {
            case 0:
                pos = new Vector3(0.94f, 0.23f, 0f);
                break;
            case 1:
                pos = new Vector3(5.1f, 18f, 0f);
                break;
            case 2:
                pos = new Vector3(1.74f, 2.49f, 0f);
                break;
            case 3:
                pos = new Vector3(0.5f, 0.5f, 0f);
                break;
            case 12:
                pos = new Vector3(0f, 5.3f, 0f);
                break;
        }
        return pos;
    }
}
