/*
 * Runs one character's single attack and the countdown for the offline CPU. Each Update reads the
 * Photon server clock and, for whichever player number this object has, measures time from
 * gamemanager's action start time. When gamemanager's trigger for that player is 1, it plays the
 * animation, sets the cooldown and steps actcode through timed stages: fire the bullet, hit, then
 * reset boost. It then clears the trigger with resetaction. The helper methods pass attack, MP,
 * boost and cooldown requests on to gamemanager.
 */
using Photon.Pun;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.Dynamic;
using TMPro;
using UnityEngine.UIElements;
using UnityEngine.UI;
using DG.Tweening;

public class fcharactertemplate : MonoBehaviourPunCallbacks
{
    Animator animator;
    gamemanager manager;
    playernumber playernumber;
    public GameObject bullet;
    public GameObject bullethitparticle;
    int currenttime;
    /// <summary>
    /// Attack stage: 1 waits to fire, 2 waits to hit, 3 waits to reset boost, and 4 is idle. One
    /// field serves both player blocks, since an object has a single player number.
    /// </summary>
    int actcode;
    bool offline;
    /// <summary>
    /// Starting delay for the CPU countdown.
    /// </summary>
    float cpuwaittimedef = 2f;
    float cpuwaittime = 2f;

    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.Find("Main Camera").GetComponent<gamemanager>();
        animator = GetComponent<Animator>();
        this.playernumber = GetComponent<playernumber>();
        offline = menucontroller.getoffline();
        cpuwaittime = cpuwaittimedef;
    }
    // Update is called once per frame
    void Update()
    {
        currenttime = PhotonNetwork.ServerTimestamp;

        #region 1

        if (this.playernumber.player == 1)
        {
            int time = currenttime - manager.firstactionstarttime;
            // Player 1 checks its HP only when the trigger arrives. Player 2's whole block runs
            // only while secondhp[0] > 0.
            if (manager.triggernum1 == 1 && manager.firsthp[0] > 0)
            {
                animator.SetTrigger("oneshottrigger");
                actcode = 1;
                // Writes 1833 to cooltime[0], the same length as the full animation below.
                coolset(1, 1833);
            }
            if (actcode == 1)
            {
                
                // The bullet appears 633 ms into the action and moves 0.1 s to x 4.5. The hit
                // happens at 733 ms.
                if (time > 633)
                {
                    actcode += 1;
                    bullet.transform.localPosition = new Vector3(4.3f, 3.9f,0);
                    bullet.transform.localEulerAngles = new Vector3(0, 0, 0);
                    bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    bullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);

                }
            }
            if (actcode == 2)
            {
                if (time > 733)
                {
                    actcode += 1;
                    bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    GameObject hit = Instantiate(bullethitparticle);
                    hit.transform.position = bullet.transform.position;
                    // After the hit, the bullet is hidden by its alpha and moved far off-screen
                    // instead of being destroyed, so the next attack can reuse it.
                    bullet.transform.position = new Vector3(100000f, 10000, 0f);
                }
            }
            if (actcode == 3)
            {
                if (time > 1833)
                {
                    actcode += 1;
                    boostreset(1, 1);
                }
            }

            //リセット
            if (manager.triggernum1 != 0)
            {
                // Any non-zero trigger is cleared in the same frame, so a trigger of 1 starts the
                // attack only once.
                manager.resetaction(1);
            }
        }
        #endregion
        #region 2

        if (this.playernumber.player == 2 && manager.secondhp[0] > 0)
        {
            int time = currenttime - manager.secondactionstarttime;
            if (manager.triggernum2 == 1)
            {
                animator.SetTrigger("oneshottrigger");
                actcode = 1;
                coolset(2, 1833);
            }
            if (actcode == 1)
            {

                if (time > 633)
                {
                    actcode += 1;
                    bullet.transform.localPosition = new Vector3(4.3f, 3.9f, 0);
                    bullet.transform.localEulerAngles = new Vector3(0, 0, 0);
                    bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    bullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);

                }
            }
            if (actcode == 2)
            {
                if (time > 733)
                {
                    actcode += 1;
                    bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                    GameObject hit = Instantiate(bullethitparticle);
                    hit.transform.position = bullet.transform.position;
                    // Only player 2's hit particle is turned 90 degrees on Y, to match the
                    // mirrored shot toward x -4.5.
                    hit.transform.eulerAngles = new Vector3(0, 90f, 0);
                    bullet.transform.position = new Vector3(100000f, 10000, 0f);
                }
            }
            if (actcode == 3)
            {
                if (time > 1833)
                {
                    actcode += 1;
                    boostreset(2, 1);
                }
            }

            //リセット
            if (manager.triggernum2 != 0)
            {
                manager.resetaction(2);
            }
        }
        #endregion
        #region cpu

        if (offline)
        {
            // Counts down only while the CPU's cooldown is over, both sides have HP, the game has
            // started and has not finished.
            if (manager.cooltime[1] <= 0 && this.playernumber.player == 2 && manager.firsthp[0] > 0 && manager.secondhp[0] > 0 && manager.gamestarttime >= 0 && manager.gamefinishtime <= 0)
            {
                if (cpuwaittime > 0)
                {
                    cpuwaittime -= Time.deltaTime;
                }
            }
        }
        #endregion
    }
    public void coolset(int player, int cooltime)
    {
        manager.cooltime[player - 1] = cooltime;
    }
    /// <summary>
    /// The damage request goes through only for a non-self target with selfdamage false, or for
    /// this client's own number with selfdamage true. Offline, other calls are still sent with
    /// player 2's boost.
    /// </summary>
    public void attackcall(int rate, int target, int attack1magic2 = 1, int originalatk = 0, int originaldamage = 0, bool selfdamage = false, string originaltype = "attack", bool defbreak = false)
    {
        if (target != manager.yournumber && !selfdamage || target == manager.yournumber && selfdamage != false)
        {
            if (!selfdamage)
            {
                // Boost scaling is rate × (boost + 2) / 2 using integer division. For example,
                // rate 150 gives 150 at boost 0, 225 at boost 1 and 300 at boost 2.
                manager.attackcall(rate * (manager.boostget(manager.yournumber) + 2) / 2, target, attack1magic2, originalatk, originaldamage, originaltype, defbreak);
            }
            else
            {
                manager.attackcall(rate, target, attack1magic2, originalatk, originaldamage, originaltype, defbreak);
            }
        }
        else
        {
            if (menucontroller.getoffline())
            {
                // This path passes only rate, target and type, so gamemanager's defaults apply to
                // the other arguments.
                manager.attackcall(rate * (manager.boostget(2) + 2) / 2, target, attack1magic2);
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
        // Sends prechangetrigger to every client through the server with player 2 and the chosen
        // number, then records a 1000 change time and the number for the CPU.
        photonView.RPC("prechangetrigger", RpcTarget.AllViaServer, 2, number, false);
        manager.changetimecpu = 1000;
        manager.changenumcpu = number;
    }
}
