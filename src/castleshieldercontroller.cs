/*
 * Runs one fighter's skill set for whichever side playernumber names, turning the manager's
 * trigger numbers into timed multi-stage actions. A trigger picks a skill, plays its sound and
 * animation, sets cooldown and MP cost, and stores a stage code in actcode. Later frames compare
 * the server time elapsed since that side's action start time with fixed thresholds, advancing
 * actcode as each hit, status or boost reset fires. Damage, statuses, MP and cooldowns all go
 * through the shared gamemanager. Offline, the same object also picks skills for side 2 as the CPU
 * and stamps the start time itself.
 */
using System;
using UnityEngine;
using Photon.Pun;
using TMPro;
using Photon.Realtime;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class castleshieldercontroller : MonoBehaviourPunCallbacks
{
    public AudioSource secontroller;
    Animator animator;
    gamemanager manager;
    playernumber playernumber;
    /// <summary>
    /// cpuwaittime counts down in seconds before each CPU decision; Start replaces both values with
    /// the menu setting, so the first CPU move also waits that long.
    /// </summary>
    private float cpuwaittime = 2f;
    private float cpuwaittimedef = 1;

    public GameObject jungekihitparticle;
    public GameObject minoshiroparticle;
    public GameObject toujunnparticle;

    private int currenttime;
    /// <summary>
    /// Stage code of the running skill: each skill uses a run of consecutive values (1-5, 6, 8-9,
    /// 15-16, 19-21, 25-28), and the final value in a run matches no stage, so the object idles
    /// there.
    /// </summary>
    private int actcode;
    /// <summary>
    /// Status-3 value read when the shield throw starts, reused as part of that skill's attack at
    /// 5416 ms.
    /// </summary>
    private int attackdef;
    private bool offline;

    public AudioClip jumpreadyse;
    public AudioClip jumpse;
    public AudioClip movese;
    public AudioClip minoshiroreadyse;
    public AudioClip minoshirose;
    public AudioClip breakse;
    public AudioClip superbreakse;
    public AudioClip throwse;

    // Start is called before the first frame update
    void Start()
    {
        cpuwaittimedef = menucontroller.getcpuwaittime();
        manager = GameObject.Find("Main Camera").GetComponent<gamemanager>();
        animator = GetComponent<Animator>();
        playernumber = GetComponent<playernumber>();
        offline = menucontroller.getoffline();
        cpuwaittime = cpuwaittimedef;
    }

    // Update is called once per frame
    void Update()
    {
        currenttime = PhotonNetwork.ServerTimestamp;
        // Only the branch matching this object's player number runs, and only while that side's
        // active member (hp index 0) is alive.
        if (playernumber.player == 1 && manager.firsthp[0] > 0)
        {
            int actualtime = currenttime - manager.firstactionstarttime;
            if (manager.triggernum1 == 1)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("jungekitrigger");
                actcode = 1;
                coolset(1, 6500);
            }
            if (manager.triggernum1 == 2)
            {
                secontroller.PlayOneShot(movese);
                animator.SetTrigger("hankoutrigger");
                actcode = 6;
                coolset(1, 5500);
                // The status value scales with boost in integer steps: boost 0 gives 80, boost 1
                // gives 120, boost 2 gives 160. It lasts 3000 ms, and this skill has no later
                // stage.
                manager.statuscall(new Vector3(0, 0, 0), 1, 80 * (manager.boostget(1) + 2) / 2, 12, 3000, "反攻", 0);
            }
            // Triggers 3 to 6 form one else-if chain, so an MP-gated skill whose cost is not met
            // starts nothing, yet its trigger is still cleared at the end of this block.
            if (manager.triggernum1 == 3)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("kenroutrigger");
                actcode = 8;
                coolset(1, 4000);
            }
            else if (manager.triggernum1 == 4 && manager.firstmp[0] >= 30)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("makenroutrigger");
                actcode = 15;
                coolset(1, 4000);
                mpcall(30, 1);
            }
            else if (manager.triggernum1 == 5 && manager.firstmp[0] >= 70)
            {
                secontroller.PlayOneShot(minoshiroreadyse);
                animator.SetTrigger("minoshirotrigger");
                actcode = 19;
                coolset(1, 6500);
                mpcall(70, 1);
            }
            else if (manager.triggernum1 == 6 && manager.firstmp[0] >= 100)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("toujunntrigger");
                actcode = 25;
                coolset(1, 9000);
                mpcall(100, 1);
                // Read at cast time, before the throw lowers status 3 by 80 at 4000 ms.
                attackdef = manager.getstatus(3, 1);
                DOVirtual.DelayedCall(1.35f, () =>
                {
                    secontroller.PlayOneShot(jumpse);
                });
            }

            // Three hits land at 3500, 3833 and 4166 ms, moving the particle across toward side 2;
            // only the third deals damage, at rate 100.
            if (actcode == 1 && actualtime > 3500)
            {
                secontroller.PlayOneShot(breakse);
                actcode++;
                Instantiate(jungekihitparticle).transform.position = new Vector3(-1.5f, -7.3f, 0);
            }

            if (actcode == 2 && actualtime > 3833)
            {
                secontroller.PlayOneShot(breakse);
                actcode++;
                Instantiate(jungekihitparticle).transform.position = new Vector3(1.5f, -7.3f, 0);
            }

            if (actcode == 3 && actualtime > 4166)
            {
                secontroller.PlayOneShot(breakse);
                actcode++;
                Instantiate(jungekihitparticle).transform.position = new Vector3(4.5f, -7.3f, 0);
                attackcall(100, 2, 1, 0, 0, false, "attack");

            }

            // At 6500 ms, the same as this skill's cooldown, boost type 1 for side 1 is reset.
            if (actcode == 4 && actualtime > 6500)
            {
                actcode++;
                boostreset(1, 1);
            }

            if (actcode == 8 && actualtime > 1333)
            {
                actcode++;
                // Status 3 for 30 seconds, valued 30 at boost 0 and 45 at boost 1.
                manager.statuscall( new Vector3(-5.5f, -5.0f, 0), 1, 30 * (manager.boostget(1) + 2) / 2, 3, 30000, "堅牢", 0);
            }

            if (actcode == 15 && actualtime > 1500)
            {
                actcode++;
                manager.statuscall(new Vector3(-5.5f, -5.0f, 0), 1, 50 * (manager.boostget(1) + 2) / 2, 3, 25000, "魔・堅牢", 0);
            }

            if (actcode == 19 && actualtime > 2333)
            {
                secontroller.PlayOneShot(minoshirose);
                actcode++;
                // Self-damage of half the current HP, divided by the sudden-death multiplier: hp
                // 1000 with multiplier 1 costs 500.
                attackcall(100, 1, 2, 0, manager.firsthp[0]/2 / manager.suddendeathmulti, true, "magic");
                // Half HP is scaled by the status-2 percentage and by boost in fifths, truncating
                // at each integer step: hp 1000, status 2 of 20 and boost 0 give 500*120/100 =
                // 600, then 600*5/5 = 600; boost 5 would double it.
                manager.statuscall(new Vector3(-5.5f, -5.0f, 0), 1, (manager.firsthp[0]/2) * (100 + manager.getstatus(2, 1)) / 100 * (manager.boostget(1) + 5) / 5, 13, 25000, "身代", 0);
                Instantiate(minoshiroparticle).transform.position = new Vector3(-5f, -2.5f, 0);
            }

            if (actcode == 20 && actualtime > 6500)
            {
                actcode++;
                boostreset(1, 2);
            }


            if (actcode == 25 && actualtime > 4000)
            {
                secontroller.PlayOneShot(throwse);
                actcode++;
                // Lowers status 3 by a flat 80 for 3.5 seconds; boost does not change this amount.
                manager.statuscall(new Vector3(-5.5f, -5.0f, 0), 1, -80, 3, 3500, "投盾", 0);
            }

            if (actcode == 26 && actualtime > 5416)
            {
                secontroller.PlayOneShot(breakse);
                secontroller.PlayOneShot(superbreakse);
                actcode++;
                Instantiate(toujunnparticle).transform.position = new Vector3(4.5f, -6f, 0);
                // Rate 150 magic attack whose base is the status-3 value captured at cast time
                // plus the current status-2 value.
                attackcall(150, 2, 2, attackdef + manager.getstatus(2, 1), 0, false, "magic");

            }

            // Once the 9-second cooldown has passed, both boost types 3 and 2 are reset.
            if (actcode == 27 && actualtime > 9000)
            {
                actcode++;
                boostreset(1, 3);
                boostreset(1, 2);
            }



            // Clears the trigger on the frame it is seen, so each trigger starts its skill once,
            // including when an MP check rejected it.
            if (manager.triggernum1 != 0)
            {
                manager.resetaction(1);
            }
        }

        // Mirror of side 1, with particle positions, attack targets and status owner flipped
        // toward side 2.
        if (playernumber.player == 2 && manager.secondhp[0] > 0)
        {
            int actualtime = currenttime - manager.secondactionstarttime;
            if (manager.triggernum2 == 1)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("jungekitrigger");
                actcode = 1;
                coolset(2, 6500);
            }
            if (manager.triggernum2 == 2)
            {
                secontroller.PlayOneShot(movese);
                animator.SetTrigger("hankoutrigger");
                actcode = 6;
                coolset(2, 5500);
                manager.statuscall(new Vector3(0, 10000, 0), 2, 80 * (manager.boostget(2) + 2) / 2, 12, 3000, "反攻", 0);
            }
            if (manager.triggernum2 == 3)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("kenroutrigger");
                actcode = 8;
                coolset(2, 4000);
            }
            else if (manager.triggernum2 == 4 && manager.secondmp[0] >= 30)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("makenroutrigger");
                actcode = 15;
                coolset(2, 4000);
                mpcall(30, 2);
            }
            else if (manager.triggernum2 == 5 && manager.secondmp[0] >= 70)
            {
                secontroller.PlayOneShot(minoshiroreadyse);
                animator.SetTrigger("minoshirotrigger");
                actcode = 19;
                coolset(2, 6500);
                mpcall(70, 2);
            }
            else if (manager.triggernum2 == 6 && manager.secondmp[0] >= 100)
            {
                secontroller.PlayOneShot(jumpreadyse);
                animator.SetTrigger("toujunntrigger");
                actcode = 25;
                coolset(2, 9000);
                mpcall(100, 2);
                attackdef = manager.getstatus(3, 2);
                DOVirtual.DelayedCall(1.35f, () =>
                {
                    secontroller.PlayOneShot(jumpse);
                });
            }

            if (actcode == 1 && actualtime > 3500)
            {
                secontroller.PlayOneShot(breakse);
                actcode++;
                Instantiate(jungekihitparticle).transform.position = new Vector3(1.5f, -7.3f, 0);
            }

            if (actcode == 2 && actualtime > 3833)
            {
                secontroller.PlayOneShot(breakse);
                actcode++;
                Instantiate(jungekihitparticle).transform.position = new Vector3(-1.5f, -7.3f, 0);
            }

            if (actcode == 3 && actualtime > 4166)
            {
                secontroller.PlayOneShot(breakse);
                actcode++;
                Instantiate(jungekihitparticle).transform.position = new Vector3(-4.5f, -7.3f, 0);
                attackcall(100, 1, 1, 0, 0, false, "attack");

            }

            if (actcode == 4 && actualtime > 6500)
            {
                actcode++;
                boostreset(2, 1);
            }

            if (actcode == 8 && actualtime > 1333)
            {
                actcode++;
                manager.statuscall(new Vector3(5.5f, -5.0f, 0), 2, 30 * (manager.boostget(2) + 2) / 2, 3, 30000, "堅牢", 0);
            }

            if (actcode == 15 && actualtime > 1500)
            {
                actcode++;
                manager.statuscall(new Vector3(5.5f, -5.0f, 0), 2, 50 * (manager.boostget(2) + 2) / 2, 3, 25000, "魔・堅牢", 0);
            }

            if (actcode == 19 && actualtime > 2333)
            {
                secontroller.PlayOneShot(minoshirose);
                actcode++;
                attackcall(100, 2, 2, 0, manager.secondhp[0] / 2/ manager.suddendeathmulti, true, "magic");
                manager.statuscall(new Vector3(5f, -5.0f, 0), 2, (manager.secondhp[0] / 2) * (100 + manager.getstatus(2, 2)) / 100 * (manager.boostget(2) + 5) / 5, 13, 25000, "身代", 0);
                Instantiate(minoshiroparticle).transform.position = new Vector3(5.5f, -2.5f, 0);
            }

            if (actcode == 20 && actualtime > 6500)
            {
                actcode++;
                boostreset(2, 2);
            }


            if (actcode == 25 && actualtime > 4000)
            {
                secontroller.PlayOneShot(throwse);
                actcode++;
                manager.statuscall(new Vector3(5.5f, -5.0f, 0), 2, -80, 3, 3500, "投盾", 0);
            }

            if (actcode == 26 && actualtime > 5416)
            {
                secontroller.PlayOneShot(breakse);
                secontroller.PlayOneShot(superbreakse);
                actcode++;
                Instantiate(toujunnparticle).transform.position = new Vector3(-4.5f, -6f, 0);
                attackcall(150, 1, 2, attackdef + manager.getstatus(2, 2), 0, false, "magic");

            }

            if (actcode == 27 && actualtime > 9000)
            {
                actcode++;
                boostreset(2, 3);
                boostreset(2, 2);
            }

            if (manager.triggernum2 != 0)
            {
                manager.resetaction(2);
            }
        }

        //CPUの行動制御
        if (offline && manager.cooltime[1] <= 0 && playernumber.player == 2 && manager.firsthp[0] > 0 && manager.secondhp[0] > 0 && manager.gamestarttime >= 0 && manager.gamefinishtime <= 0)
        {
            // The CPU acts only offline as side 2, with its cooldown at zero, both actives alive
            // and the match running. The wait counts down only while all of that holds, so time
            // spent in cooldown does not shorten it.
            if (cpuwaittime > 0)
            {
                cpuwaittime -= Time.deltaTime;
                return;
            }
            // Because && binds tighter than ||, this switches out when a status-13 shield is
            // already up, when 魔・堅牢 is up with under 30 MP, or when 堅牢 is up with no MP. Bench
            // slot 1 is preferred, then slot 2; with both down, the checks continue.
            if (manager.statuscheck(2, 13, "", false) || (manager.secondmp[0] < 30 && manager.statuscheck(2, 3, "魔・堅牢", false) || manager.statuscheck(2, 3, "堅牢", false) && manager.secondmp[0] <= 0))
            {
                if (manager.secondhp[1] > 0)
                {
                    cpuchangecall(1);
                    cpuwaittime = cpuwaittimedef;
                    return;
                }
                else if (manager.secondhp[2] > 0)
                {
                    cpuchangecall(2);
                    cpuwaittime = cpuwaittimedef;
                    return;
                }
            }
            // With no 堅牢 active, renewing it outranks everything below. CPU casts stamp
            // secondactionstarttime and call callskill and boostactivate themselves because they
            // bypass the trigger path.
            if (!manager.statuscheck(2, 3, "堅牢", false))
            {
                secontroller.PlayOneShot(jumpreadyse);
                cpuwaittime = cpuwaittimedef;
                manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                animator.SetTrigger("kenroutrigger");
                actcode = 8;
                coolset(2, 4000);
                manager.callskill(2, 2, 1, manager.secondboost);
                manager.boostactivate(2, manager.secondboost);
                return;
            }
            // Above 300 HP the CPU tries 魔・堅牢, then the HP-costing shield. If neither applies, it
            // falls past the shield throw, which is tried only at 300 HP or less with at least 100
            // MP.
            if (manager.secondhp[0] > 300)
            {
                if (!manager.statuscheck(2, 3, "魔・堅牢", false) && manager.secondmp[0] >= 30)
                {
                    secontroller.PlayOneShot(jumpreadyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("makenroutrigger");
                    actcode = 15;
                    coolset(2, 4000);
                    mpcall(30, 2);
                    manager.callskill(2, 0, 2, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                    return;
                }
                else if (!manager.statuscheck(2, 13, "", false) && manager.secondmp[0] >= 70)
                {
                    secontroller.PlayOneShot(minoshiroreadyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("minoshirotrigger");
                    actcode = 19;
                    coolset(2, 6500);
                    mpcall(70, 2);
                    manager.callskill(2, 1, 2, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                    return;
                }
            }
            else if (manager.secondmp[0] >= 100)
            {
                secontroller.PlayOneShot(jumpreadyse);
                cpuwaittime = cpuwaittimedef;
                manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                animator.SetTrigger("toujunntrigger");
                actcode = 25;
                coolset(2, 9000);
                mpcall(100, 2);
                attackdef = manager.getstatus(3, 2);
                manager.callskill(2, 2, 2, manager.secondboost);
                manager.boostactivate(2, manager.secondboost);
                DOVirtual.DelayedCall(1.35f, () =>
                {
                    secontroller.PlayOneShot(jumpse);
                });
                return;
            }
            // Against opponent job 1 or 3, the CPU swaps to a bench member with over 200 HP before
            // attacking.
            if (manager.firstjob[0] == 1 || manager.firstjob[0] == 3)
            {
                if (manager.secondhp[1] > 200)
                {
                    cpuchangecall(1);
                    cpuwaittime = cpuwaittimedef;
                    return;
                }
                else if (manager.secondhp[2] > 200)
                {
                    cpuchangecall(2);
                    cpuwaittime = cpuwaittimedef;
                    return;
                }
            }
            // Range with int arguments excludes the upper bound, so this yields 1 or 2.
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    secontroller.PlayOneShot(jumpreadyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("jungekitrigger");
                    actcode = 1;
                    coolset(2, 6500);
                    manager.callskill(2, 0, 1, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                    break;
                case 2:
                    // Against job 1 or 3 this case does nothing and leaves cpuwaittime at zero, so
                    // the next frame rolls again.
                    if (manager.firstjob[0] == 0 || manager.firstjob[0] == 2)
                    {
                        secontroller.PlayOneShot(movese);
                        cpuwaittime = cpuwaittimedef;
                        manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                        animator.SetTrigger("hankoutrigger");
                        actcode = 6;
                        coolset(2, 5500);
                        manager.statuscall(new Vector3(0, 10000, 0), 2, 80 * (manager.boostget(2) + 2) / 2, 12, 3000, "反攻", 0);
                        manager.callskill(2, 1, 1, manager.secondboost);
                        manager.boostactivate(2, manager.secondboost);
                    }
                    break;
            }
        }
    }

    public void coolset(int player, int cooltime)
    {
        // Player 1 or 2 maps to cooltime index 0 or 1; the CPU gate reads index 1.
        manager.cooltime[player - 1] = cooltime;
    }

    public void attackcall(int rate, int target, int attack1magic2 = 1, int originalatk = 0, int originaldamage=0, bool selfdamage=false, string originaltype="attack")
    {
        // Damage is sent when it hits a side other than the local player, or when it is
        // self-damage to the local player's side. Non-self rates scale by the local player's
        // boost: rate 100 at boost 1 becomes 100*3/2 = 150.
        if (target != manager.yournumber && selfdamage == false || (target == manager.yournumber && selfdamage != false))
        {
            if (!selfdamage)
            {
                manager.attackcall(rate * (manager.boostget(manager.yournumber) + 2) / 2, target, attack1magic2, originalatk, originaldamage, originaltype,false);
            }
            else
            {
                manager.attackcall(rate, target, attack1magic2, originalatk, originaldamage, originaltype,false);
            }
        }
        else if (menucontroller.getoffline())
        {
            // Offline, the remaining cases (the CPU side's attacks and self-damage) are sent too,
            // with non-self rates scaled by side 2's boost.
            if (!selfdamage)
            {
                manager.attackcall(rate * (manager.boostget(2) + 2) / 2, target, attack1magic2, originalatk, originaldamage, originaltype,false);
            }
            else
            {
                manager.attackcall(rate, target, attack1magic2, originalatk, originaldamage, originaltype,false);

            }

        }

    }

    public void mpcall(int use, int target)
    {
        manager.mpuse(use, target);
    }

    public void boostreset(int place, int atk1mpw2def3)
    {
        manager.boostresetcall(place, atk1mpw2def3);
    }

    public void cpuchangecall(int number)
    {
        // Starts a side-2 switch to the given bench slot, then sets the manager's CPU switch timer
        // to 1000 and records the slot.
        manager.prechangetrigger(2,number,false);
        manager.changetimecpu = 1000;
        manager.changenumcpu = number;
    }
}
