/*
 * Receives each player's fighter stats over Photon and stores them in the first-side or
 * second-side arrays and labels. When the second side's stats arrive, it also plays a timed match
 * intro that ends in the gamestart RPC. screenupdate then redraws the battle screen every frame
 * from the shared fields: the tweened letter spacings, the lagging HP and MP bars, boost, cool
 * time, command pages, knockouts, the game-set banner and the practice counters. Many DOTween
 * calls here animate only plain fields such as matchingtextspacing, and screenupdate is what
 * copies those fields onto the text components. countergo spawns one side's counter arrow, and the
 * small helpers check incoming arrays and turn values into bar fills.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using Cinemachine;
using Photon.Realtime;
using System.Linq;

public partial class gamemanager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// RPC that loads one player's fighters. player 1 fills the first-side fields, player 2 fills
    /// the second-side fields, and any other number does nothing. Every array is validated before
    /// anything is copied, so a rejected packet leaves the side unchanged. For player 2 it also
    /// starts the intro timeline, and that timeline reads the first-side fields when its delayed
    /// calls run, so player 1's stats are expected to be loaded by then.
    /// </summary>
    [PunRPC]
    public void statusload(int  player, int[] number, int[] hp, int[] mp, int[] atk, int[] def, int[] mpw, int[] bsp, int[] needmp, string[] name, string playername, int[] job, int lp, string[] attackname, string[] magicname)
    {
        if (player == 1)
        {
            // Each incoming array must be non-null and no longer than its destination, and every
            // character number must index characterobjects. A single failure rejects the whole
            // call.
            if (!fitsinto(number, firstcharanumber) || !fitsinto(hp, firstmaxhp) || !fitsinto(mp, firstmaxmp) || !fitsinto(atk, firstatk) ||
                !fitsinto(mpw, firstmpw) || !fitsinto(def, firstdef) || !fitsinto(bsp, firstbsp) || !fitsinto(name, firstcharaname) ||
                !fitsinto(needmp, firstneedmp) || !fitsinto(job, firstjob) || !fitsinto(attackname, firstattackname) || !fitsinto(magicname, firstmagicname) ||
                !validcharanumbers(number))
            {
                return;
            }

            // Only the received length is copied, so a shorter array leaves the remaining
            // destination entries as they were.
            System.Array.Copy(number, firstcharanumber, number.Length); 
            System.Array.Copy(hp, firstmaxhp, hp.Length); 
            System.Array.Copy(mp, firstmaxmp, mp.Length);
            System.Array.Copy(atk, firstatk, atk.Length); 
            System.Array.Copy(mpw, firstmpw, mpw.Length); 
            System.Array.Copy(def, firstdef, def.Length); 
            System.Array.Copy(bsp, firstbsp, bsp.Length); 
            System.Array.Copy(name, firstcharaname, name.Length); 
            System.Array.Copy(needmp, firstneedmp, needmp.Length); 
            System.Array.Copy(job, firstjob,job.Length);
            System.Array.Copy(attackname,firstattackname,attackname.Length);
            System.Array.Copy(magicname,firstmagicname,magicname.Length);


            // The lag values start at slot 0's maximum, so the front fighter's bars open full with
            // no damage or heal strip behind them.
            firsteffecthp = firstmaxhp[0];
            firsteffectmp = firstmaxmp[0];
                
            // Current HP and MP are copied from the maxima, so every fighter enters the battle at
            // full.
            System.Array.Copy(firstmaxhp, firsthp, firstmaxhp.Length);
            System.Array.Copy(firstmaxmp, firstmp, firstmaxmp.Length);
            
            firstlp = lp;

            // The labels assume three fighters, so the name, number, text and window arrays need
            // at least three entries. returnspritepos gets i==0 so that the front fighter can be
            // placed apart from the two in reserve.
            for (int i = 0; i < 3; i++)
            {
                firstcharatext[i].GetComponent<Text>().text = firstcharaname[i];
                firstcharacterwindows[i].GetComponent<Image>().sprite = characterspritereturner.returnsprite(firstcharanumber[i]);
                firstcharacterwindows[i].GetComponent<Image>().SetNativeSize();
                firstcharacterwindows[i].transform.localPosition = characterspritereturner.returnspritepos(firstcharanumber[i],i==0);
            }

            firstnametext.GetComponent<Text>().text = playername;
            firstname = playername;
            firstnamestatic = playername;
            // This assigns the array reference, so the static field and firstmaxhp share one array
            // and later writes through either show in both.
            firstmaxhpstatic = firstmaxhp;

            // D5 pads the LP to five digits, so 123 shows as "LP 00123". The normal material is
            // set first because only the tiers from 10000 up switch it.
            firstlptext.GetComponent<TextMeshProUGUI>().text = "LP " + firstlp.ToString("D5");
            firstlptext.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
            // Each threshold overwrites the colour set by the one before it, so the last test
            // passed wins. For example, LP 3000 passes 1000 and 2500, fails 4000, and keeps the
            // 2500 colour. Any LP under 1000 takes the else colour.
            if(firstlp >= 1000)
            {
                firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(0,1,0.1697f);
                if (firstlp >= 2500)
                {
                    firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.9716f, 0);
                    if (firstlp >= 4000)
                    {
                        firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.5356f, 0);
                        if (firstlp >= 5500)
                        {
                            firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.1108f, 0);
                            if (firstlp >= 7000)
                            {
                                firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.3f, 1);
                                if (firstlp >= 8500)
                                {
                                    firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.756f, 0, 1);
                                    if (firstlp >= 10000)
                                    {
                                        // From 10000 up the special material is used, and it stays
                                        // for the higher tiers because they change only the
                                        // colour.
                                        firstlptext.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
                                        firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f, 0.324f, 0.097f);
                                        if(firstlp >= 12500)
                                        {
                                            firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.566f, 0.4992f, 0.4992f);
                                            if (firstlp >= 15000)
                                            {
                                                firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f, 0.5427f, 0);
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
                firstlptext.GetComponent<TextMeshProUGUI>().color = new Color(0, 0.337f, 1);
            }


        }
        else if (player == 2)
        {
            // Same validation as for player 1, checked against the second-side arrays, with the
            // same all-or-nothing rejection.
            if (!fitsinto(number, secondcharanumber) || !fitsinto(hp, secondmaxhp) || !fitsinto(mp, secondmaxmp) || !fitsinto(atk, secondatk) ||
                !fitsinto(mpw, secondmpw) || !fitsinto(def, seconddef) || !fitsinto(bsp, secondbsp) || !fitsinto(name, secondcharaname) ||
                !fitsinto(needmp, secondneedmp) || !fitsinto(job, secondjob) || !fitsinto(attackname, secondattackname) || !fitsinto(magicname, secondmagicname) ||
                !validcharanumbers(number))
            {
                return;
            }

            // Copies only the received lengths, as on the first side.
            System.Array.Copy(number, secondcharanumber, number.Length);
            System.Array.Copy(hp, secondmaxhp, hp.Length);
            System.Array.Copy(mp, secondmaxmp, mp.Length);
            System.Array.Copy(atk, secondatk, atk.Length);
            System.Array.Copy(mpw, secondmpw, mpw.Length);
            System.Array.Copy(def, seconddef, def.Length);
            System.Array.Copy(bsp, secondbsp, bsp.Length);
            System.Array.Copy(name, secondcharaname, name.Length);
            System.Array.Copy(needmp, secondneedmp, needmp.Length);
            System.Array.Copy(job, secondjob, job.Length);
            System.Array.Copy(attackname, secondattackname, attackname.Length);
            System.Array.Copy(magicname, secondmagicname, magicname.Length);


            // The second side's lag values also start at its front fighter's maximum, so its bars
            // open full.
            secondeffecthp = secondmaxhp[0];
            secondeffectmp = secondmaxmp[0];

            System.Array.Copy(secondmaxhp, secondhp, secondmaxhp.Length);
            System.Array.Copy(secondmaxmp, secondmp, secondmaxmp.Length);

            secondlp = lp;


            for (int i = 0; i < 3; i++)
            {
                secondcharatext[i].GetComponent<Text>().text = secondcharaname[i];
                secondcharacterwindows[i].GetComponent<Image>().sprite = characterspritereturner.returnsprite(secondcharanumber[i]);
                secondcharacterwindows[i].GetComponent<Image>().SetNativeSize();
                secondcharacterwindows[i].transform.localPosition = characterspritereturner.returnspritepos(secondcharanumber[i],i==0);
            }

            secondnametext.GetComponent<Text>().text = playername;
            secondname = playername;
            secondnamestatic = playername;
            // Shares the array reference, as on the first side.
            secondmaxhpstatic = secondmaxhp;
            secondlptext.GetComponent<TextMeshProUGUI>().text = "LP " + secondlp.ToString("D5");
            secondlptext.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
            // Same tier ladder as the first side: the last threshold passed sets the colour, and
            // from 10000 up the special material is used.
            if (secondlp >= 1000)
            {
                secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 0.1697f);
                if (secondlp >= 2500)
                {
                    secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.9716f, 0);
                    if (secondlp >= 4000)
                    {
                        secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.5356f, 0);
                        if (secondlp >= 5500)
                        {
                            secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.1108f, 0);
                            if (secondlp >= 7000)
                            {
                                secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.3f, 1);
                                if (secondlp >= 8500)
                                {
                                    secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.756f, 0, 1);
                                    if (secondlp >= 10000)
                                    {
                                        secondlptext.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
                                        secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f, 0.324f, 0.097f);
                                        if (secondlp >= 12500)
                                        {
                                            secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.566f, 0.4992f, 0.4992f);
                                            if (secondlp >= 15000)
                                            {
                                                secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f, 0.5427f, 0);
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
                secondlptext.GetComponent<TextMeshProUGUI>().color = new Color(0, 0.337f, 1);
            }


            //ここから戦闘ステージの準備

            matchingback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(250, 0), 0.1f).SetEase(Ease.Linear);
            // Intro timeline, in seconds from this call. At 0 the matching panel flattens and the
            // BGM fades out over 1 s. At 0.1 the panel reopens with the established texts. At 1
            // the two frames move in. At 1.5 the battle BGM and the fighters appear. At 4.5 the
            // versus screen leaves. At 5.5 and 6 the side panels open. At 6.5 the ready sound
            // plays. At 7 the ready text blows out. At 7.5 player one's client starts the game.
            secontroller.PlayOneShot(matchestablishse);
            bgmcontroller.DOFade(0,1);
            // The spacings are set far negative and then tweened to 0, so the letters spread out
            // into place. The texts change only because screenupdate copies these fields onto them
            // each frame.
            DOVirtual.DelayedCall(0.1f, delegate ()
            {
                matchingback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(250,250), 0.5f);
                matchingtextspacing = -80;
                searchingforenemyspacing = -100;
                matchingtext.GetComponent<TextMeshProUGUI>().text = "THE MATCH WAS ESTABLISHED";
                searchingforenemytext.GetComponent<TextMeshProUGUI>().text = "対戦が成立しました";
                matchingtext.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.8f, 0.4f);
                matchingback.GetComponent<Image>().color = new Color(0.8f, 0, 0);

                DOTween.To(() => matchingtextspacing, (n) => matchingtextspacing = n, 0, 0.5f);
                DOTween.To(() => searchingforenemyspacing, (n) => searchingforenemyspacing = n, 0, 0.5f);
            });

            DOVirtual.DelayedCall(1f, delegate ()
            {
                secontroller.PlayOneShot(movese);

                // The two frames slide to fixed local heights with an easing that speeds up, while
                // the panel narrows to zero width.
                bmwaku1.transform.DOLocalMoveY(116.8f, 0.5f).SetEase(Ease.InSine);
                bmwaku2.transform.DOLocalMoveY(-108.2f, 0.5f).SetEase(Ease.InSine);

                matchingback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(0, 250),0.5f).SetEase(Ease.InSine);

            });

            DOVirtual.DelayedCall(1.5f, delegate ()
            {
                // The volume is restored because the earlier DOFade took it to 0. Random.Range
                // with int arguments excludes the maximum, so it returns 0 or 1 and each clip has
                // even odds.
                bgmcontroller.volume = bgmvolume;
                if (Random.Range(0, 2) == 0)
                {
                    bgmcontroller.clip = Dance_Sword_Dance;

                }
                else
                {
                    bgmcontroller.clip = theme_of_the_triumphal_return;
                }
                bgmcontroller.Play();
                secontroller.PlayOneShot(vsse);

                //キャラクターの設定
                GameObject tmpcharacter1 = Instantiate(characterobjects[firstcharanumber[0]]);
                // Each fighter is drawn 2.5 times larger, and its z scale is set to 0.
                tmpcharacter1.transform.localScale = new Vector3(tmpcharacter1.transform.localScale.x * 2.5f, tmpcharacter1.transform.localScale.y * 2.5f, 0);
                // After parenting, the angles and local position are set in the board's own frame,
                // so each fighter lands at its per-character spot on its board.
                tmpcharacter1.transform.SetParent(firstbmboard.transform);
                tmpcharacter1.transform.localEulerAngles = new Vector3(0, 0, 0);
                tmpcharacter1.transform.localPosition = resultcontroller.getcharacterpos(firstcharanumber[0]);

                GameObject tmpcharacter2 = Instantiate(characterobjects[secondcharanumber[0]]);
                // The negative x scale mirrors the second fighter so that the two face each other.
                tmpcharacter2.transform.localScale = new Vector3(tmpcharacter2.transform.localScale.x * -2.5f, tmpcharacter2.transform.localScale.y * 2.5f, 0);
                tmpcharacter2.transform.SetParent(secondbmboard.transform);
                tmpcharacter2.transform.localEulerAngles = new Vector3(0, 0, 0);
                tmpcharacter2.transform.localPosition = resultcontroller.getcharacterpos(secondcharanumber[0]);

                // Both boards slide to the same height over 0.5 s.
                firstbmboard.transform.DOLocalMoveY(-6.3f, 0.5f);
                secondbmboard.transform.DOLocalMoveY(-6.3f, 0.5f);

                // DOText with scrambling reveals each front fighter's English name over 1 s
                // through random letters. The player names below do the same.
                firstcharanamematchingtext.GetComponent<Text>().DOText(getenglishname(firstcharanumber[0]), 1, true, ScrambleMode.All);
                secondcharanamematchingtext.GetComponent<Text>().DOText(getenglishname(secondcharanumber[0]), 1, true, ScrambleMode.All);

                firstnamewindow.transform.DOLocalMoveY(50, 0.5f);
                secondnamewindow.transform.DOLocalMoveY(50, 0.5f);
                firstnametext2.GetComponent<Text>().DOText(firstname, 1, true, ScrambleMode.All);
                secondnametext2.GetComponent<Text>().DOText(secondname, 1, true, ScrambleMode.All);

                // The local client's own side is labelled YOU, and the other side is labelled
                // ENEMY.
                if (yournumber == 1)
                {
                    firstyouorenemy.GetComponent<TextMeshProUGUI>().text = "YOU";
                    secondyouorenemy.GetComponent<TextMeshProUGUI>().text = "ENEMY";
                }
                else
                {
                    secondyouorenemy.GetComponent<TextMeshProUGUI>().text = "YOU";
                    firstyouorenemy.GetComponent<TextMeshProUGUI>().text = "ENEMY";
                }
                // The intro's LP labels use the same padding and tier ladder as the status labels.
                firstlptext2.GetComponent<TextMeshProUGUI>().text = "LP " + firstlp.ToString("D5");
                firstlptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
                if (firstlp >= 1000)
                {
                    firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 0.1697f);
                    if (firstlp >= 2500)
                    {
                        firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.9716f, 0);
                        if (firstlp >= 4000)
                        {
                            firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.5356f, 0);
                            if (firstlp >= 5500)
                            {
                                firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.1108f, 0);
                                if (firstlp >= 7000)
                                {
                                    firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.3f, 1);
                                    if (firstlp >= 8500)
                                    {
                                        firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.756f, 0, 1);
                                        if (firstlp >= 10000)
                                        {
                                            firstlptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
                                            firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f, 0.324f, 0.097f);
                                            if (firstlp >= 12500)
                                            {
                                                firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.566f, 0.4992f, 0.4992f);
                                                if (firstlp >= 15000)
                                                {
                                                    firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f, 0.5427f, 0);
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
                    firstlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0, 0.337f, 1);
                }

                secondlptext2.GetComponent<TextMeshProUGUI>().text = "LP " + secondlp.ToString("D5");
                secondlptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpnormalmaterial;
                if (secondlp >= 1000)
                {
                    secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 0.1697f);
                    if (secondlp >= 2500)
                    {
                        secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.9716f, 0);
                        if (secondlp >= 4000)
                        {
                            secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.5356f, 0);
                            if (secondlp >= 5500)
                            {
                                secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.1108f, 0);
                                if (secondlp >= 7000)
                                {
                                    secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(1, 0.3f, 1);
                                    if (secondlp >= 8500)
                                    {
                                        secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.756f, 0, 1);
                                        if (secondlp >= 10000)
                                        {
                                            secondlptext2.GetComponent<TextMeshProUGUI>().fontMaterial = lpspecialmaterial;
                                            secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.5566f, 0.324f, 0.097f);
                                            if (secondlp >= 12500)
                                            {
                                                secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.566f, 0.4992f, 0.4992f);
                                                if (secondlp >= 15000)
                                                {
                                                    secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0.6603f, 0.5427f, 0);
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
                    secondlptext2.GetComponent<TextMeshProUGUI>().color = new Color(0, 0.337f, 1);
                }

                // The VS letters close up from their start spacing to 0. This also works only
                // through screenupdate.
                DOTween.To(() => vsspacing, (n) => vsspacing = n, 0, 0.5f);
            });

            // Two separate calls share the 4.5 s mark. This one moves the VS text and both name
            // windows away.
            DOVirtual.DelayedCall(4.5f, delegate ()
            {
                vstext.transform.DOLocalMoveY(-120, 0.5f).SetEase(Ease.InSine);
                firstnamewindow.transform.DOLocalMoveY(100, 0.5f).SetEase(Ease.InSine);
                secondnamewindow.transform.DOLocalMoveY(100, 0.5f).SetEase(Ease.InSine);
            });

            // At the same 4.5 s mark, the star spins one full turn while the names and boards
            // slide apart.
            DOVirtual.DelayedCall(4.5f, delegate ()
            {
                secontroller.PlayOneShot(opense);
                matchingstar.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360);

                firstcharanamematchingtext.transform.DOLocalMoveY(150,0.5f).SetEase(Ease.InSine);
                secondcharanamematchingtext.transform.DOLocalMoveY(-150, 0.5f).SetEase(Ease.InSine);

                firstbmboard.transform.DOLocalMoveX(-20,0.5f).SetEase(Ease.InSine);
                secondbmboard.transform.DOLocalMoveX(20, 0.5f).SetEase(Ease.InSine);
            });

            // Both panel halves close in quickly, within 0.1 s.
            DOVirtual.DelayedCall(5.5f, delegate ()
            {
                secontroller.PlayOneShot(opense2);

                matchingright.transform.DOLocalMoveX(1, 0.1f);
                matchingleft.transform.DOLocalMoveX(-1, 0.1f);
            });

            // The panel halves then open out wide, and the get-ready letters tighten to 0 spacing.
            DOVirtual.DelayedCall(6f, delegate ()
            {
                matchingright.transform.DOLocalMoveX(12,0.5f).SetEase(Ease.InSine);
                matchingleft.transform.DOLocalMoveX(-12, 0.5f).SetEase(Ease.InSine);

                DOTween.To(() => getreadyspacing, (n) => getreadyspacing = n, 0, 0.5f);
            });

            DOVirtual.DelayedCall(6.5f, delegate ()
            {
                secontroller.PlayOneShot(readyse);


            });

            // The get-ready text spreads and scales up to leave the screen, and gamestarttime is
            // set to -1000 just before the start RPC.
            DOVirtual.DelayedCall(7f, delegate ()
            {
                DOTween.To(() => getreadyspacing, (n) => getreadyspacing = n, 200, 0.5f);
                getreadytext.transform.DOScale(new Vector3(100,100,1),0.5f).SetEase(Ease.InSine);
                gamestarttime = -1000;
            });

            // Only player one's client sends the gamestart RPC, so each client receives it once.
            // AllViaServer routes it through the server to every client, including the sender.
            if (yournumber == 1)
            {
                DOVirtual.DelayedCall(7.5f, delegate ()
                {
                    photonView.RPC("gamestart", RpcTarget.AllViaServer);
                });
            }


        }
    }

    /// <summary>
    /// RPC for a counter by the side in target. i picks the counter rate from that side's list, and
    /// an index outside the list ends the call before any sound or object is made. target 1 fires
    /// an arrow aimed at side 2, and any other target fires one aimed at side 1.
    /// </summary>
    [PunRPC]
    public void countergo(int target,int damage,int i)
    {
        if (i < 0 || i >= (target == 1 ? firstcounterrate.Count() : secondcounterrate.Count()))
        {
            return;
        }

        secontroller.PlayOneShot(counteractivatese);

        if(target == 1)
        {
            GameObject tmpobj = Instantiate(counterarrow);
            tmpobj.transform.position = new Vector3(-4.5f, -4, 0);
            // The arrow's damage is worked out in integer steps as damage * rate / 100 /
            // suddendeathmulti. For example, 250 damage at rate 40 with a multiplier of 2 gives
            // 10000, then 100, then 50. The current server timestamp is passed along with it.
            tmpobj.GetComponent<countercontroller>().targetset(2, damage * firstcounterrate[i] / 100 / suddendeathmulti, PhotonNetwork.ServerTimestamp);

            // calldamage is called for the countering side with 30, 0 and the counter label.
            calldamage(1, 30, 0, "カウンター発動");

            // The particle appears on the left, near the side that countered.
            GameObject tmpobj2 = Instantiate(counteractiveparticle);
            tmpobj2.transform.position = new Vector3(-3.5f, -2.6f, 0);
            tmpobj2.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            GameObject tmpobj = Instantiate(counterarrow);
            tmpobj.transform.position = new Vector3(4.5f, -4, 0);
            // This mirrors side 1's branch, using side 2's rate and aiming the arrow at side 1.
            tmpobj.GetComponent<countercontroller>().targetset(1, damage * secondcounterrate[i] / 100 / suddendeathmulti, PhotonNetwork.ServerTimestamp);

            calldamage(2, 30, 0, "カウンター発動");
            GameObject tmpobj2 = Instantiate(counteractiveparticle);
            tmpobj2.transform.position = new Vector3(3.5f, -2.6f, 0);
            // The x scale of -1 mirrors the particle for the right-hand side.
            tmpobj2.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// Returns true when the source exists and fits inside the destination. Equal lengths fit, so 3
    /// into 3 is true and 4 into 3 is false, and an empty source fits.
    /// </summary>
    private static bool fitsinto(System.Array source, System.Array destination)
    {
        return source != null && source.Length <= destination.Length;
    }

    /// <summary>
    /// Requires at least one entry, and every entry must fall in 0 to count-1, so the later
    /// characterobjects and sprite lookups index a real slot. An empty array is rejected.
    /// </summary>
    private bool validcharanumbers(int[] number)
    {
        int count = characterobjects.Count();
        return number.Length > 0 && number.All(n => n >= 0 && n < count);
    }

    // What screenupdate showed last, so that the one-off effects start once.
    int screentimestamp;
    /// <summary>
    /// Stays false until the first screenupdate, so the first frame's dt is 0.
    /// </summary>
    bool screenclockstarted;
    /// <summary>
    /// Last frame's shown cool time, kept so the end-of-cool sound plays only on the step from
    /// positive to zero.
    /// </summary>
    int showncooltime;
    /// <summary>
    /// -1 matches no command page, so the first call applies the scale tweens.
    /// </summary>
    int shownpage = -1;
    /// <summary>
    /// -1 means no KO is shown on that side.
    /// </summary>
    int[] knockoutshown = new int[] { -1, -1 };//KOを表示したときのlife
    /// <summary>
    /// Set when the game-set banner starts, so the banner and its sounds run once.
    /// </summary>
    bool gamesetshown;
    int dps;//コンボ中のdps

    /// <summary>
    /// Writes the battle screen from the fields, once per frame at the end of Update. The lag
    /// delays and the skill banners count here at 10 per ms, like the B-GUARD time (10000 = 1 s);
    /// the practice combo counts in ms.
    /// </summary>
    public void screenupdate()
    {
        // dt is the number of ms since the last call, measured on Photon's server clock. It is 0
        // on the first call, so the delays and lag values don't jump.
        int now = PhotonNetwork.ServerTimestamp;
        int dt = screenclockstarted ? now - screentimestamp : 0;
        screentimestamp = now;
        screenclockstarted = true;

        // The tweened letter spacings of the intro, the exit and the result words.
        matchingtext.GetComponent<TextMeshProUGUI>().characterSpacing = matchingtextspacing;
        // The letter spacings are only mirrored here. DOTween animates the fields themselves in
        // the intro and elsewhere.
        searchingforenemytext.GetComponent<TextMeshProUGUI>().characterSpacing = searchingforenemyspacing;
        vstext.GetComponent<TextMeshProUGUI>().characterSpacing = vsspacing;
        getreadytext.GetComponent<TextMeshProUGUI>().characterSpacing = getreadyspacing;
        readyforthenext.GetComponent<TextMeshProUGUI>().characterSpacing = bereadyspacing;
        gametext.GetComponent<TextMeshProUGUI>().characterSpacing = gamespacing;
        // The result words take both spacing and font size from their object's height, so the
        // DOSizeDelta tween in the game-set block grows the text with the panel. At the final
        // height of 20, both values are 20.
        youwintext.GetComponent<TextMeshProUGUI>().characterSpacing = youwinobject.GetComponent<RectTransform>().sizeDelta.y;
        youwintext.GetComponent<TextMeshProUGUI>().fontSize = youwinobject.GetComponent<RectTransform>().sizeDelta.y;
        youlosetext.GetComponent<TextMeshProUGUI>().characterSpacing = youloseobject.GetComponent<RectTransform>().sizeDelta.y;
        youlosetext.GetComponent<TextMeshProUGUI>().fontSize = youloseobject.GetComponent<RectTransform>().sizeDelta.y;

        //HP,MPバー
        firsteffecthp = lagvalue(firsteffecthp, firsthp[0], firstmaxhp[0], ref firsthpdelaytime, dt);
        firsteffectmp = lagvalue(firsteffectmp, firstmp[0], firstmaxmp[0], ref firstmpdelaytime, dt);
        secondeffecthp = lagvalue(secondeffecthp, secondhp[0], secondmaxhp[0], ref secondhpdelaytime, dt);
        secondeffectmp = lagvalue(secondeffectmp, secondmp[0], secondmaxmp[0], ref secondmpdelaytime, dt);
        // sidedisplay receives the lag values after this frame's lagvalue step, so the strip
        // behind each front bar shrinks in the same frame.
        sidedisplay(firsthp, firstmaxhp, firstmp, firstmaxmp, firsteffecthp, firsteffectmp, firsthpbar, firstmpbar, firsthptext, firstmptext, firstsubbar, firstbar, firstdamagebar, firsthealbar, firstmpusebar, firstmphealbar);
        sidedisplay(secondhp, secondmaxhp, secondmp, secondmaxmp, secondeffecthp, secondeffectmp, secondhpbar, secondmpbar, secondhptext, secondmptext, secondsubbar, secondbar, seconddamagebar, secondhealbar, secondmpusebar, secondmphealbar);
        // The change and killed bars only mirror effect fields that are animated elsewhere.
        for (int i = 0; i < 3; i++)
        {
            firstchangebars[i].GetComponent<Image>().fillAmount = firstchangebareffect[i];
            secondchangebars[i].GetComponent<Image>().fillAmount = secondchangebareffect[i];
        }
        for (int i = 0; i < 2; i++)
        {
            killedbars[i].GetComponent<Image>().fillAmount = killedbareffect[i];
        }

        //BOOST: 整数部と次の1つまでの%
        firstboosttext.GetComponent<Text>().text = firstboost.ToString();
        // The fraction part shows progress to the next boost in percent. A count of 250 with a
        // charge point of 1000 gives 25, shown as ".25", and a count of 5 gives 0, shown as ".00".
        firstboosttextms.GetComponent<Text>().text = "." + (firstboostcount * 100 / boostchargepoint).ToString("D2");
        secondboosttext.GetComponent<Text>().text = secondboost.ToString();
        secondboosttextms.GetComponent<Text>().text = "." + (secondboostcount * 100 / boostchargepoint).ToString("D2");

        //クールタイム (seconds and ms, shown while it runs)
        int cool = cooltime[yournumber - 1] > 0 && gamefinishtime < 0 ? cooltime[yournumber - 1] : 0;
        // The cool time is forced to 0 once the game has finished, which hides the timer. The
        // return sound plays only on the frame when a running cool time reaches zero before the
        // finish.
        if (cool <= 0 && showncooltime > 0 && gamefinishtime < 0)
        {
            secontroller.PlayOneShot(backfromcool);
        }
        showncooltime = cool;
        cooltimetext.GetComponent<Text>().text = cool > 0 ? "COOLTIME" : "";
        // Whole seconds, then ms padded to three digits. 2345 shows as "2" and ".345", and 50
        // shows as "0" and ".050".
        cooltimetexts.GetComponent<Text>().text = cool > 0 ? (cool / 1000).ToString() : "";
        cooltimetextms.GetComponent<Text>().text = cool > 0 ? "." + (cool % 1000).ToString("D3") : "";

        //B-GUARDの残り時間 (whole seconds, rounded up)
        int guardtime = yournumber == 1 ? firstguardboosttime : secondguardboosttime;
        // Adding 9999 rounds up to whole seconds. 15000 shows 2, 10000 shows 1, and 1 shows 1.
        boostguardtimetext.GetComponent<Text>().text = guardtime > 0 ? ((guardtime + 9999) / 10000).ToString() : "";

        // The first side's banner leaves to the left at -750, and the second side's to the right
        // at 750.
        bannerout(ref firstskilltriggertime, 0, -750f, dt);
        bannerout(ref secondskilltriggertime, 1, 750f, dt);

        //技リストとCHANGEウィンドウ (own side)
        bool skilllist = commandpage == 2 || commandpage == 3;
        // The scale tweens are started only when the page changes, so they are not restarted every
        // frame. Pages 2 and 3 open the skill list, and page 4 opens the change windows.
        if (commandpage != shownpage)
        {
            shownpage = commandpage;
            for (int i = 0; i < 3; i++)
            {
                skillcommands[i].transform.DOScale(skilllist ? new Vector3(1f, 1f, 1f) : new Vector3(0f, 0f, 1f), 0.12f);
            }
            for (int i = 0; i < 2; i++)
            {
                changewindow[i].transform.DOScale(commandpage == 4 ? new Vector3(1f, 1f, 1f) : new Vector3(0f, 0f, 1f), 0.12f);
            }
        }
        // Page 2 lists attack names and any other page lists magic names, but the texts stay blank
        // outside pages 2 and 3. MP costs show only on page 3.
        string[] skillnames = yournumber == 1 ? (commandpage == 2 ? firstattackname : firstmagicname) : (commandpage == 2 ? secondattackname : secondmagicname);
        int[] needmp = yournumber == 1 ? firstneedmp : secondneedmp;
        for (int i = 0; i < 3; i++)
        {
            // The boost badge shows only on the skill under the cursor, and only while
            // boostreserve is above 0.
            bool reserved = skilllist && i == chosenskill && boostreserve > 0;
            skillcommandtexts[i].GetComponent<Text>().text = skilllist ? skillnames[i] : "";
            mptexts[i].GetComponent<Text>().text = commandpage == 3 ? needmp[i].ToString() : "";
            boostwindows[i].SetActive(reserved);
            boosttexts[i].GetComponent<Text>().text = reserved ? "BOOST×" + boostreserve : "";
        }
        if (skilllist)
        {
            // chosenskill indexes the three commands here, so it has to stay within 0 to 2 while a
            // list is open.
            skillcursor.transform.position = skillcommands[chosenskill].transform.position;
        }
        // The change windows read the local player's own side.
        int[] hp = yournumber == 1 ? firsthp : secondhp;
        int[] maxhp = yournumber == 1 ? firstmaxhp : secondmaxhp;
        int[] mp = yournumber == 1 ? firstmp : secondmp;
        int[] maxmp = yournumber == 1 ? firstmaxmp : secondmaxmp;
        int[] job = yournumber == 1 ? firstjob : secondjob;
        string[] charaname = yournumber == 1 ? firstcharaname : secondcharaname;
        for (int i = 0; i < 2; i++)
        {
            // changewindow 0 is the left key's fighter (slot 1), 1 the right key's (slot 2).
            bool shown = commandpage == 4;
            changetext[i].GetComponent<Text>().text = shown ? charaname[i + 1] : "";
            changejobtext[i].GetComponent<Text>().text = shown ? getjobname(job[i + 1], false) : "";
            // The job colour and both bars are set even while the windows are hidden. The blank
            // texts and the zero scale hide them.
            changejobtext[i].GetComponent<Text>().color = getjobcolor(job[i + 1]);
            changehptext[i].GetComponent<Text>().text = shown ? (hp[i + 1] > 0 ? hp[i + 1] : 0).ToString() : "";
            changemptext[i].GetComponent<Text>().text = shown ? (mp[i + 1] > 0 ? mp[i + 1] : 0).ToString() : "";
            barfill(changehpbar[i], hp[i + 1], maxhp[i + 1]);
            barfill(changempbar[i], mp[i + 1], maxmp[i + 1]);
        }

        //サブウィンドウ: the intro of the skill under the cursor
        if (menucontroller.getsubwindow())
        {
            // With the subwindow on, it shows the intro text of the cursor's attack on page 2 or
            // magic on page 3, and is blank on other pages.
            subwindowtext.GetComponent<Text>().text = commandpage == 2 ? attackintros[chosenskill] : commandpage == 3 ? magicintros[chosenskill] : "";
        }

        //KNOCK OUT
        for (int s = 0; s < 2; s++)
        {
            // s 0 is the first side and s 1 the second.
            int killtime = s == 0 ? firstkilltime : secondkilltime;
            int life = s == 0 ? firstlife : secondlife;
            // knockoutshown stores the life value at which the KO was shown. A new KO at a
            // different life value replays the effect, and the labels clear and reset to -1 once
            // killtime runs out.
            if (killtime > 0 && knockoutshown[s] != life)
            {
                knockoutshown[s] = life;
                secontroller.PlayOneShot(kose);
                // The second KO sound follows 0.5 s after the first.
                DOVirtual.DelayedCall(0.5f, () => secontroller.PlayOneShot(kose2));
                knocktexts[s].GetComponent<Text>().text = "KNOCK";
                outtexts[s].GetComponent<Text>().text = "OUT";
                killedplayertexts[s].GetComponent<Text>().text = s == 0 ? firstname : secondname;
                // The fallen fighter is still in slot 0 until the change at 4300.
                killedcharactertexts[s].GetComponent<Text>().text = s == 0 ? firstcharaname[0] : secondcharaname[0];
                // The red flash fades over 1 s and the dark flash over 2 s, both starting at 0.6
                // alpha.
                killedreds[s].GetComponent<Image>().color = new Color(1f, 0f, 0f, 0.6f);
                killedreds[s].GetComponent<Image>().DOFade(0f, 1f);
                killedblacks[s].GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
                killedblacks[s].GetComponent<Image>().DOFade(0f, 2f);
                GameObject particle = Instantiate(knockoutparticle);
                // The particle appears on the fallen side, at x -4.5 for the first side and 4.5
                // for the second.
                particle.transform.position = new Vector3(s == 0 ? -4.5f : 4.5f, -2.5f, 0f);
            }
            else if (killtime <= 0 && knockoutshown[s] != -1)
            {
                knockoutshown[s] = -1;
                knocktexts[s].GetComponent<Text>().text = "";
                outtexts[s].GetComponent<Text>().text = "";
                killedplayertexts[s].GetComponent<Text>().text = "";
                killedcharactertexts[s].GetComponent<Text>().text = "";
            }
        }

        //GAMESET
        if (gamefinishtime > 0 && !gamesetshown)
        {
            // gamesetshown is set before any tween starts, so later frames skip this block.
            gamesetshown = true;
            int yourlife = yournumber == 1 ? firstlife : secondlife;
            int enemylife = yournumber == 1 ? secondlife : firstlife;
            // The local player wins whenever their own life is not zero.
            bool win = yourlife != 0;
            GameObject[] letters = win ? gamesettextswin : gamesettextslose;
            secontroller.PlayOneShot(gamesetse);
            for (int i = 0; i < 7; i++)
            {
                // Each of the seven letter objects gets one letter of GAMESET and springs up from
                // zero height in 0.25 s.
                letters[i].GetComponent<Text>().text = "GAMESET".Substring(i, 1);
                letters[i].transform.localScale = new Vector3(1f, 0f, 1f);
                letters[i].transform.DOScaleY(1f, 0.25f).SetEase(Ease.OutExpo);
            }
            // Two seconds later, the result panel widens to 523.9 by 20. The result text grows
            // with it, through the height copy at the top of this method.
            DOVirtual.DelayedCall(2f, () =>
            {
                secontroller.PlayOneShot(gamesetse2);
                (win ? youwintext : youlosetext).GetComponent<TextMeshProUGUI>().text = win ? "YOU WIN" : "YOU LOSE";
                (win ? youwinobject : youloseobject).GetComponent<RectTransform>().DOSizeDelta(new Vector2(523.9f, 20f), 0.5f).SetEase(Ease.InSine);
                // A perfect is the winner keeping all three fighters.
                if ((win ? yourlife : enemylife) == 3)
                {
                    // The sound plays and PERFECT is spelled one letter per object in the same way
                    // as GAMESET.
                    secontroller.PlayOneShot(perfectse);
                    for (int i = 0; i < 7; i++)
                    {
                        perfecttexts[i].GetComponent<Text>().text = "PERFECT".Substring(i, 1);
                    }
                }
            });
        }

        //練習用ウィンドウ: R resets the figures, Q leaves to the menu
        if (menucontroller.getpractice())
        {
            // Practice counters: combotime counts down in ms from a hit, and the combo figures
            // clear when it runs out.
            if (combotime > 0)
            {
                // A hit sets combotime to 5000, so the DPS is taken at each hit of the combo, over
                // at least one second.
                if (combotime == 5000)
                {
                    // The DPS is damage per second over at least one second. 3000 damage in 500 ms
                    // gives 3000, and in 2000 ms it gives 1500. The best value keeps the highest
                    // DPS seen.
                    dps = combodamage * 1000 / (combopassedtime > 1000 ? combopassedtime : 1000);
                    if (dps > bestdps)
                    {
                        bestdps = dps;
                    }
                }
                // This frame's dt shortens the window and extends the measured combo time.
                combotime -= dt;
                combopassedtime += dt;
                // Expiry clears the combo, its damage, its time and the DPS, but keeps the best
                // DPS.
                if (combotime <= 0)
                {
                    combo = 0;
                    combodamage = 0;
                    combopassedtime = 0;
                    dps = 0;
                }
            }
            // R clears every figure, including the total damage and the best DPS.
            if (Input.GetKeyDown(KeyCode.R))
            {
                secontroller.PlayOneShot(cancelse);
                firstdamage = 0;
                combo = 0;
                combodamage = 0;
                combopassedtime = 0;
                // The value -5000 keeps the combo block from running until a hit sets 5000 again.
                combotime = -5000;
                dps = 0;
                bestdps = 0;
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                // Q leaves through gotomenu.
                gotomenu();
            }
            totaldamagetext.GetComponent<Text>().text = firstdamage.ToString();
            combotext.GetComponent<Text>().text = combo.ToString();
            combodamagetext.GetComponent<Text>().text = combodamage.ToString();
            dpstext.GetComponent<Text>().text = dps.ToString();
            bestdpstext.GetComponent<Text>().text = bestdps.ToString();
            // The gauge shows the time left in the combo window. 2500 fills it halfway, and a
            // value of 0 or below leaves it empty.
            combogauge.GetComponent<Image>().fillAmount = combotime > 0 ? combotime / 5000f : 0f;
        }
    }

    /// <summary>
    /// One side's six bars and texts. Slot 0's bar stops at the lower of the value and its lag
    /// value; the damage or heal bar behind it shows the difference.
    /// </summary>
    void sidedisplay(int[] hp, int[] maxhp, int[] mp, int[] maxmp, int effecthp, int effectmp, GameObject[] hpbar, GameObject[] mpbar, GameObject[] hptext, GameObject[] mptext, GameObject[] subbar, GameObject bar, GameObject damagebar, GameObject healbar, GameObject mpusebar, GameObject mphealbar)
    {
        // For the three fighters, slot 0's bar uses the lower of the lag value and the current
        // value. With HP 600, a lag value of 800 and a max of 1000, the bar fills to 0.6. Negative
        // values show as 0 in the texts.
        for (int i = 0; i < 3; i++)
        {
            barfill(hpbar[i], i == 0 && effecthp < hp[0] ? effecthp : hp[i], maxhp[i]);
            barfill(mpbar[i], i == 0 && effectmp < mp[0] ? effectmp : mp[i], maxmp[i]);
            hptext[i].GetComponent<Text>().text = (hp[i] > 0 ? hp[i] : 0).ToString();
            mptext[i].GetComponent<Text>().text = (mp[i] > 0 ? mp[i] : 0).ToString();
        }
        for (int i = 0; i < 2; i++)
        {
            // The two reserve fighters' small bars use slots 1 and 2.
            barfill(subbar[i], hp[i + 1], maxhp[i + 1]);
        }
        barfill(bar, hp[0], maxhp[0]);
        // The damage bar shows the lag value when it is above the current value, and the heal bar
        // shows the current value when it is above the lag value. In the example, the damage strip
        // reaches 0.8 behind the bar at 0.6. When healing from 600 to 800, the heal bar shows 0.8
        // and the main bar holds at 0.6 until the lag value catches up.
        barfill(damagebar, effecthp > hp[0] ? effecthp : 0, maxhp[0]);
        barfill(healbar, hp[0] > effecthp ? hp[0] : 0, maxhp[0]);
        barfill(mpusebar, effectmp > mp[0] ? effectmp : 0, maxmp[0]);
        barfill(mphealbar, mp[0] > effectmp ? mp[0] : 0, maxmp[0]);
    }

    void barfill(GameObject bar, int value, int max)
    {
        // A max of 0 or below gives an empty bar, and the fill is kept between 0 and 1, so
        // overheal or negative HP can't overflow it.
        bar.GetComponent<Image>().fillAmount = max > 0 ? Mathf.Clamp01((float)value / max) : 0f;
    }

    /// <summary>
    /// The lag value is held while its delay runs, then follows the value at one full bar per
    /// second.
    /// </summary>
    int lagvalue(int effect, int value, int max, ref int delaytime, int dt)
    {
        // The delay counts 10 per ms, so a frame with a dt of 16 takes 160 from it, and the lag
        // value doesn't move during that frame.
        if (delaytime > 0)
        {
            delaytime -= dt * 10;
            return effect;
        }
        // The step is max * dt / 1000 plus 1, so it moves at least 1 even when dt is 0. With a max
        // of 1000 and a dt of 16 the step is 17, so a lag value of 800 chasing 600 goes to 783.
        int step = max * dt / 1000 + 1;
        // The target is clamped at 0, so a negative HP or MP makes the lag value stop at zero.
        if (value < 0)
        {
            value = 0;
        }
        // The value moves toward the target and never overshoots. If the step would pass the
        // target, it lands on the target exactly.
        if (effect > value)
        {
            return effect - step < value ? value : effect - step;
        }
        return effect + step > value ? value : effect + step;
    }

    /// <summary>
    /// When callskill's banner time runs out, the banner and its boost badge slide back out.
    /// </summary>
    void bannerout(ref int triggertime, int i, float x, int dt)
    {
        // A non-positive time is left untouched, so the slide-out runs only on the frame when the
        // countdown, which also uses 10 per ms, reaches zero.
        if (triggertime > 0)
        {
            triggertime -= dt * 10;
            if (triggertime <= 0)
            {
                skilltriggerobjects[i].transform.DOLocalMoveX(x, 0.5f, false).SetEase(Ease.InExpo);
                skilltriggerobjects[i].transform.DOScaleY(0f, 0.3f);
                boosttriggerobjects[i].transform.DOScaleY(0f, 0.3f);
            }
        }
    }
}
