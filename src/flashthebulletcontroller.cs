/*
 * Drives one fighter's attacks in a two-side duel. Each frame it reads a move request that
 * gamemanager left for this fighter's side and starts the matching move. It then advances an
 * integer step counter as server time since the action start passes fixed millisecond marks. Each
 * step moves, hides or spawns projectiles and effects, and reports damage, MP use, statuses,
 * cooldowns and boost resets to gamemanager. Sides 1 and 2 run the same timelines with mirrored
 * directions and targets. Offline, when this fighter is player 2, a CPU block picks moves or slot
 * changes after a short countdown.
 */
using UnityEngine;
using DG.Tweening;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.UI;
using TMPro;

public class flashthebulletcontroller : MonoBehaviourPunCallbacks //ここのMonoBehaviourPunCallBacksは、MonoBehaviourを拡張したもので、Photonの機能を使えるようにする定義
{
    /// <summary>
    /// Seconds left before the CPU may decide again. Update subtracts Time.deltaTime while it is
    /// positive and resets it to cpuwaittimedef after each decision. Start overwrites this initial
    /// 2, so the 2 only holds before Start runs.
    /// </summary>
    private float cpuwaittime = 2f;
    /// <summary>
    /// Reset value for cpuwaittime, read from the menu settings in Start; the 1 here is replaced
    /// there.
    /// </summary>
    private float cpuwaittimedef = 1f;

    public AudioSource secontroller;

    /// <summary>
    /// Receives the named triggers that play each move's animation. Start fetches it from this same
    /// GameObject.
    /// </summary>
    Animator animator;

    gamemanager manager;
    playernumber playernumber;
    /// <summary>
    /// bullet, magicbullet and firebullet are single scene objects reused for every shot. A step
    /// places one, makes its sprite opaque and tweens it, then sets alpha 0 and parks it far away
    /// instead of destroying it. rainbullet and the particle fields are instantiated fresh each
    /// time.
    /// </summary>
    public GameObject bullet, magicbullet, rainbullet, firebullet, bullethitparticle, magicbullethitparticle, bombhitparticle;

    /// <summary>
    /// Photon's millisecond server clock, sampled once per frame. Every step threshold compares
    /// against this value minus the side's action start time.
    /// </summary>
    int currenttime;
    /// <summary>
    /// Step counter for the running move, in blocks: 1–4 single shot, 5–12 three shots, 13–14
    /// stance, 15–18 fast magic shot, 19–24 bullet rain, 25–29 flame shot. The last code of each
    /// block matches no branch, so the move idles there until a new start overwrites the value.
    /// Only one move runs at a time because a start replaces the counter.
    /// </summary>
    int actcode = 0;

    /// <summary>
    /// Cached from the menu in Start; gates the CPU block at the end of Update.
    /// </summary>
    bool offline;

    public AudioClip readyse, shotse, jumpse, statusreadyse, fireballse, bombse;

    // Start is called before the first frame update
    void Start()
    {
        // Order matters: cpuwaittimedef must be loaded here before it is copied into cpuwaittime
        // further down.
        cpuwaittimedef = menucontroller.getcpuwaittime();
        // Needs a GameObject named "Main Camera" that carries a gamemanager. GameObject.Find
        // returns null when none exists, and the GetComponent call then throws.
        manager = GameObject.Find("Main Camera").GetComponent<gamemanager>();

        animator = GetComponent<Animator>();

        // playernumber.player, 1 or 2, selects which half of Update runs for this fighter.
        playernumber = GetComponent<playernumber>();

        offline = menucontroller.getoffline();

        cpuwaittime = cpuwaittimedef;

    }

    // Update is called once per frame
    void Update()
    {
        // Differences taken from this int clock stay correct across int wraparound, because C#
        // integer arithmetic is unchecked by default.
        currenttime = PhotonNetwork.ServerTimestamp;

        // Side 1 runs only while its active fighter (index 0) has HP left. At 0 HP no request is
        // handled and no pending step advances.
        if(playernumber.player == 1 && manager.firsthp[0] > 0)
        {
            // The step tests below run in ascending order in one pass, so a late frame can advance
            // several steps at once. Example: with actcode 1 and timing1 at 800, the shot at 633
            // and the hit at 733 both run in the same Update.
            int timing1 = currenttime - manager.firstactionstarttime;

            // Request codes: 1 single shot, 2 three shots, 3 stance, 4–6 MP skills. The else-if
            // chain starts at most one move per frame. An MP skill starts only if firstmp[0]
            // covers its cost; otherwise nothing starts, and the request is still cleared at the
            // end of this block.
            if(manager.triggernum1 == 1)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("oneshottrigger");
                actcode = 1;
                // This 1833 ms cooldown equals the move's last step mark, so side 1 can act again
                // when the boost reset fires.
                coolset(1,1833);
            }
            else if (manager.triggernum1 == 2)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("threeshottrigger");
                actcode = 5;
                coolset(1, 5166);
            }
            else if(manager.triggernum1 == 3)
            {
                secontroller.PlayOneShot(statusreadyse);
                animator.SetTrigger("ichigekitrigger");
                actcode = 13;
                coolset(1, 1833);
            }
            else if(manager.triggernum1 == 4 && manager.firstmp[0] >= 30)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("ultrafasttrigger");
                actcode = 15;
                coolset(1, 500);
                // The MP cost is taken when the move starts, before any shot lands; the condition
                // above has already checked that it is affordable.
                mpcall(30, 1);
            }
            else if (manager.triggernum1 == 5 && manager.firstmp[0] >= 50)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("bulletraintrigger");
                actcode = 19;
                coolset(1, 3333);
                mpcall(50, 1);
            }
            else if (manager.triggernum1 == 6 && manager.firstmp[0] >= 60)
            {
                secontroller.PlayOneShot(fireballse);
                animator.SetTrigger("fireshottrigger");
                actcode = 25;
                coolset(1, 3500);
                mpcall(60, 1);

                // Reset the reused fireball: opaque, scale 0 growing to 1.5 over 1 s, at a fixed
                // local point. The 1 s growth ends at the 1000 ms step that launches it.
                firebullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                firebullet.transform.localScale = new Vector3(0f, 0f, 1f);
                firebullet.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 1f);
                firebullet.transform.localPosition = new Vector3(-3.4f, 6.6f, 0f);
                // -720 degrees is two full turns. RotateMode.FastBeyond360 makes DOTween spin the
                // whole amount instead of taking the shortest path.
                firebullet.transform.DORotate(new Vector3(0f, 0f, -720f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InSine);
            }


            // Single-shot timeline: at 633 ms the bullet appears and tweens to world x 4.5 in 0.1
            // s. It arrives at about 733 ms, the hit step, and the boost resets at 1833 ms.
            if (actcode == 1 && timing1 > 633)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                // The start point is local to the fighter, but the DOMoveX target is in world
                // space, so the bullet ends at the same world x wherever it starts.
                bullet.transform.localPosition = new Vector3(4.3f, 3.9f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);

            }

            if (actcode == 2 && timing1 > 733)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                // The particle must copy the bullet's position before the bullet is parked two
                // lines down; in the other order the effect would spawn far away.
                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;

                // Parking far away, rather than disabling, leaves the object active and ready for
                // the next shot to reposition.
                bullet.transform.position = new Vector3(100000f,10000f, 0f);
                // Rate 70 against side 2 as a physical hit (third argument 1). attackcall scales
                // it by boost, e.g. boost 1 gives 70*3/2 = 105.
                attackcall(70, 2, 1);
            }

            if (actcode == 3 && timing1 > 1833)
            {
                actcode += 1;

                boostreset(1, 1);
            }

            // Three-shot timeline: shots at 633, 1333 and 2833 ms, each landing 100 ms later at
            // rates 50, 50 and 100. The boost resets at 5016 ms.
            if (actcode == 5 && timing1 > 633)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                bullet.transform.localPosition = new Vector3(4.3f, 3.9f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);

            }

            if (actcode == 6 && timing1 > 733)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;

                bullet.transform.position = new Vector3(100000f, 10000f, 0f);
                attackcall(50, 2, 1);
            }

            if (actcode == 7 && timing1 > 1333)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                // The second shot starts from a different local point but uses the same 0.1 s
                // tween to world x 4.5.
                bullet.transform.localPosition = new Vector3(1.9f, 4.8f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);

            }


            if (actcode == 8 && timing1 > 1433)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;

                bullet.transform.position = new Vector3(100000f, 10000f, 0f);
                attackcall(50, 2, 1);
            }

            if (actcode == 9 && timing1 > 2833)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                // The third shot is tilted -17.69 degrees and tweens x to 4.5 and y to -3 over the
                // same 0.1 s with linear easing, giving a straight diagonal path.
                bullet.transform.localPosition = new Vector3(3.6f, 6.6f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, -17.69f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);
                bullet.transform.DOMoveY(-3f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 10 && timing1 > 2933)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                var particle = Instantiate(bullethitparticle);
                // Damage is reported before the particle is placed, but the bullet has not moved
                // yet, so the particle still lands at the hit point.
                attackcall(100, 2, 1);
                particle.transform.position = bullet.transform.position;
                // The x rotation matches the bullet's -17.69 degree tilt. The y of -90 is mirrored
                // by +90 on side 2.
                particle.transform.eulerAngles = new Vector3(-17.69f, -90f, 0f);

                // Parking is delayed 0.05 s, so the bullet stays at the hit point briefly. The
                // lambda reads the bullet field when it runs, not when it is created.
                DOVirtual.DelayedCall(0.05f, () => bullet.transform.position = new Vector3(100000f, 10000f, 0f));


            }

            // The step time is 5016 ms, which is 150 ms before the 5166 ms cooldown set for this
            // attack.
            if (actcode == 11 && timing1 > 4900 + 100 + 16)
            {
                actcode += 1;

                boostreset(1, 1);
            }


            // Stance at 900 ms (550 + 350): three statuses go on side 1 under the label the CPU
            // later checks with statuscheck. Two use 80 scaled by boost, e.g. boost 2 gives 80*4/2
            // = 160; the third uses -50 with type 3. No boost reset follows, and the sequence
            // rests at 14.
            if (actcode == 13 && timing1 > 550 + 350)
            {
                actcode += 1;

                manager.statuscall(new Vector3(-3.7f, -5.5f, 0f), 1, 80 * (manager.boostget(1) + 2) / 2, 1, 10000, "一撃の構え", 0);
                manager.statuscall(new Vector3(-3.7f, 0f, 0f), 1, -50, 3, 20000, "一撃の構え", 0);
                manager.statuscall(new Vector3(-3.7f, -5.5f, 0f), 1, 80 * (manager.boostget(1) + 2) / 2, 2, 10000, "一撃の構え", 0);
            }

            // Fast magic shot: appears at 150 ms, lands at 250 ms for rate 100 as magic (third
            // argument 2), and the boost resets at 500 ms, matching its 500 ms cooldown.
            if (actcode == 15 && timing1 > 150 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                magicbullet.transform.localPosition = new Vector3(4.2f, 4f, 0f);
                magicbullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                magicbullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                magicbullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 16 && timing1 > 250 + 0)
            {
                magicbullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                actcode += 1;

                var particle = Instantiate(magicbullethitparticle);
                particle.transform.position = magicbullet.transform.position;
                magicbullet.transform.position = new Vector3(100000f, 10000f, 0f);

                attackcall(100, 2, 2);
            }

            if (actcode == 17 && timing1 > 500 + 0)
            {
                actcode += 1;

                boostreset(1, 2);
            }



            // Bullet rain: four fresh projectiles at 333, 1000, 1666 and 2333 ms. Each starts
            // higher and is angled steeper than the last, relative to the fighter's world
            // position. Each receives side 2 as target, a boost-scaled damage value and the spawn
            // timestamp through targetset.
            if (actcode == 19 && timing1 > 333 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x + 1.4f, transform.position.y + 2.1f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 33.39f);
                // Damage is manager.getstatus(2, 1) times (boost + 2) / 2 in integer math. With a
                // value of 40 and boost 1: 40*3/2 = 60.
                rain.GetComponent<bulletraincontroller>().targetset(2, manager.getstatus(2, 1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);


            }

            if (actcode == 20 && timing1 > 1000 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;


                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x + 0.6f, transform.position.y + 2.4f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 48f);
                rain.GetComponent<bulletraincontroller>().targetset(2, manager.getstatus(2, 1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            if (actcode == 21 && timing1 > 1666 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x - 0.1f, transform.position.y + 2.7f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 55.8f);
                rain.GetComponent<bulletraincontroller>().targetset(2, manager.getstatus(2, 1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            if (actcode == 22 && timing1 > 2333 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x - 1.2f, transform.position.y + 3f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 62.7f);
                rain.GetComponent<bulletraincontroller>().targetset(2, manager.getstatus(2, 1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            // Resets at 3333 ms, matching the 3333 ms cooldown set when the rain started.
            if (actcode == 23 && timing1 > 3333 + 0)
            {
                actcode += 1;

                boostreset(1, 2);
            }



            // Flame shot: at 1000 ms the fireball arcs to local (5, 3.4) in one jump of power 10
            // over 1.16 s, ending near 2160 ms. It spins three turns over 1.333 s. At 2166 ms it
            // dashes to world x 4.5 in 0.1 s, and at 2333 ms it explodes.
            if (actcode == 25 && timing1 > 1000 + 0)
            {
                actcode += 1;
                secontroller.PlayOneShot(statusreadyse);

                var jump = firebullet.transform.DOLocalJump(new Vector3(5f, 3.4f, 0f), 10, 1, 1.16f, false).SetEase(Ease.Linear);
                var rot = firebullet.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.333f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            }

            if(actcode == 26 && timing1 > 2166 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                firebullet.transform.DOMoveX(4.5f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 27 && timing1 > 2333 + 0)
            {
                secontroller.PlayOneShot(bombse);
                actcode += 1;

                // Explosion: one more turn, growth to 3x and a fade to alpha 0, all over 0.5 s.
                // These tweens keep running after the object is moved away below.
                firebullet.transform.DORotate(new Vector3(0f, 0f, -360f), 0.5f, RotateMode.FastBeyond360);
                firebullet.transform.DOScale(new Vector3(3f, 3f, 1f), 0.5f);
                firebullet.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).SetEase(Ease.InSine);

                // Rate 80 against side 2 as magic.
                attackcall(80, 2, 2);

                // The fire status placed on player 2 is 60 scaled by boost, as in the mirrored player
                // 2 branch.
                manager.statuscall(new Vector3(-3.7f, -5.5f, 0f), 2, 60 * (manager.boostget(1) + 2) / 2, 11, 27000, "炎弾", 5000);

                var particle = Instantiate(bombhitparticle);
                // The particle copies the fireball's position before the fireball is parked on the
                // next lines.
                particle.transform.position = firebullet.transform.position;

                
                firebullet.transform.position = new Vector3(100000f, 0f, 0f);

                
                
            }

            // The 3500 ms cooldown set at the start outlasts this 3333 ms reset mark by 167 ms.
            if (actcode == 28 && timing1 > 3333 + 0)
            {
                actcode += 1;

                boostreset(1, 2);
            }







            // Clearing the request makes each move start only once. It also drops requests that
            // failed their MP check.
            if (manager.triggernum1 != 0)
            {
                manager.resetaction(1);
            }
        }


        // Side 2 mirrors side 1 with the same marks and rates. The differences: bullets tween to
        // world x -4.5, attacks target side 1, particles turn 90 degrees on y, and statuses go to
        // side 2 at x 3.7.
        if (playernumber.player == 2 && manager.secondhp[0] > 0)
        {
            // Elapsed ms since secondactionstarttime. The CPU block below also sets this start
            // time when it starts a move.
            int timing2 = currenttime - manager.secondactionstarttime;

            if (manager.triggernum2 == 1)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("oneshottrigger");
                actcode = 1;
                coolset(2, 1833);
            }
            else if (manager.triggernum2 == 2)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("threeshottrigger");
                actcode = 5;
                coolset(2, 5166);
            }
            else if (manager.triggernum2 == 3)
            {
                secontroller.PlayOneShot(statusreadyse);
                animator.SetTrigger("ichigekitrigger");
                actcode = 13;
                coolset(2, 1833);
            }
            else if (manager.triggernum2 == 4 && manager.secondmp[0] >= 30)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("ultrafasttrigger");
                actcode = 15;
                coolset(2, 500);
                mpcall(30, 2);
            }
            else if (manager.triggernum2 == 5 && manager.secondmp[0] >= 50)
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("bulletraintrigger");
                actcode = 19;
                coolset(2, 3333);
                mpcall(50, 2);
            }
            else if (manager.triggernum2 == 6 && manager.secondmp[0] >= 60)
            {
                secontroller.PlayOneShot(fireballse);
                animator.SetTrigger("fireshottrigger");
                actcode = 25;
                coolset(2, 3500);
                mpcall(60, 2);

                firebullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                firebullet.transform.localScale = new Vector3(0f, 0f, 1f);
                firebullet.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 1f);
                firebullet.transform.localPosition = new Vector3(-3.4f, 6.6f, 0f);
                firebullet.transform.DORotate(new Vector3(0f, 0f, -720f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InSine);
            }



            if (actcode == 1 && timing2 > 633)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                bullet.transform.localPosition = new Vector3(4.3f, 3.9f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 2 && timing2 > 733)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                // Here damage is reported before the particle is made. The bullet has not moved
                // yet, so the order gives the same result as on side 1.
                attackcall(70, 1, 1);

                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;
                particle.transform.eulerAngles = new Vector3(0f, 90f, 0f);

                bullet.transform.position = new Vector3(100000f, 10000f, 0f);
            }

            if (actcode == 3 && timing2 > 1833)
            {
                actcode += 1;
                boostreset(2, 1);
            }

            if (actcode == 5 && timing2 > 633)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                bullet.transform.localPosition = new Vector3(4.3f, 3.9f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);
            }


            if (actcode == 6 && timing2 > 733)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                attackcall(50, 1, 1);

                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;
                particle.transform.eulerAngles = new Vector3(0f, 90f, 0f);

                bullet.transform.position = new Vector3(100000f, 10000f, 0f);
            }

            if (actcode == 7 && timing2 > 1333)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                bullet.transform.localPosition = new Vector3(1.9f, 4.8f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 8 && timing2 > 1433)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                attackcall(50, 1, 1);

                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;
                particle.transform.eulerAngles = new Vector3(0f, 90f, 0f);

                bullet.transform.position = new Vector3(100000f, 10000f, 0f);
            }

            if (actcode == 9 && timing2 > 2833)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                bullet.transform.localPosition = new Vector3(3.6f, 6.6f, 0f);
                bullet.transform.localEulerAngles = new Vector3(0f, 0f, -17.69f);
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                bullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);
                bullet.transform.DOMoveY(-3f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 10 && timing2 > 2933)
            {
                actcode += 1;
                bullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                attackcall(100, 1, 1);

                var particle = Instantiate(bullethitparticle);
                particle.transform.position = bullet.transform.position;
                // The y rotation of 90 mirrors the -90 that side 1 uses for the angled third shot.
                particle.transform.eulerAngles = new Vector3(-17.69f, 90f, 0f);

                DOVirtual.DelayedCall(0.05f, () => bullet.transform.position = new Vector3(100000f, 10000f, 0f));
            }


            if (actcode == 11 && timing2 > 4900 + 100 + 16)
            {
                actcode += 1;

                boostreset(2, 1);
            }


            if (actcode == 13 && timing2 > 550 + 350)
            {
                actcode += 1;

                // Stance statuses for side 2 mirror side 1 at x 3.7 and are scaled by side 2's
                // boost.
                manager.statuscall(new Vector3(3.7f, -5.5f, 0f), 2, 80 * (manager.boostget(2) + 2) / 2, 1, 10000, "一撃の構え", 0);
                manager.statuscall(new Vector3(3.7f, 0f, 0f), 2, -50, 3, 20000, "一撃の構え", 0);
                manager.statuscall(new Vector3(3.7f, -5.5f, 0f), 2, 80 * (manager.boostget(2) + 2) / 2, 2, 10000, "一撃の構え", 0);
            }

            if (actcode == 15 && timing2 > 150 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                magicbullet.transform.localPosition = new Vector3(4.2f, 4f, 0f);
                magicbullet.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                magicbullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                magicbullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 16 && timing2 > 250 + 0)
            {
                magicbullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                actcode += 1;

                var particle = Instantiate(magicbullethitparticle);
                particle.transform.position = magicbullet.transform.position;
                magicbullet.transform.position = new Vector3(100000f, 10000f, 0f);
                particle.transform.eulerAngles = new Vector3(0f, 90f, 0f);

                attackcall(100, 1, 2);
            }

            if (actcode == 17 && timing2 > 500 + 0)
            {
                actcode += 1;

                boostreset(2, 2);
            }



            if (actcode == 19 && timing2 > 333 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                // Rain offsets are mirrored in x, and each angle is 180 minus side 1's: 146.61 =
                // 180 - 33.39, 132 = 180 - 48, 124.2 = 180 - 55.8, 117.3 = 180 - 62.7.
                rain.transform.position = new Vector3(transform.position.x - 1.4f, transform.position.y + 2.1f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 146.61f);
                // Target is side 1. Damage reads manager.getstatus(2, 2) and is scaled by side 2's
                // boost, mirroring getstatus(2, 1) on side 1.
                rain.GetComponent<bulletraincontroller>().targetset(1, manager.getstatus(2, 2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            if (actcode == 20 && timing2 > 1000 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x - 0.6f, transform.position.y + 2.4f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 132f);
                rain.GetComponent<bulletraincontroller>().targetset(1, manager.getstatus(2, 2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            if (actcode == 21 && timing2 > 1666 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x + 0.1f, transform.position.y + 2.7f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 124.2f);
                rain.GetComponent<bulletraincontroller>().targetset(1, manager.getstatus(2, 2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            if (actcode == 22 && timing2 > 2333 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                var rain = Instantiate(rainbullet);
                rain.transform.position = new Vector3(transform.position.x + 1.2f, transform.position.y + 3f, 0f);
                rain.transform.eulerAngles = new Vector3(0f, 0f, 117.3f);
                rain.GetComponent<bulletraincontroller>().targetset(1, manager.getstatus(2, 2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
            }

            if (actcode == 23 && timing2 > 3333 + 0)
            {
                // The reset runs before the increment here, the reverse of side 1. Both happen in
                // the same frame, so the result is the same.
                boostreset(2, 2);
                actcode += 1;
            }




            if (actcode == 25 && timing2 > 1000 + 0)
            {
                actcode += 1;
                secontroller.PlayOneShot(statusreadyse);

                var jump = firebullet.transform.DOLocalJump(new Vector3(5f, 3.4f, 0f), 10, 1, 1.16f, false).SetEase(Ease.Linear);
                var rot = firebullet.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.333f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            }

            if (actcode == 26 && timing2 > 2166 + 0)
            {
                secontroller.PlayOneShot(shotse);
                actcode += 1;

                firebullet.transform.DOMoveX(-4.5f, 0.1f).SetEase(Ease.Linear);
            }

            if (actcode == 27 && timing2 > 2333 + 0)
            {
                secontroller.PlayOneShot(bombse);
                actcode += 1;

                firebullet.transform.DORotate(new Vector3(0f, 0f, -360f), 0.5f, RotateMode.FastBeyond360);
                firebullet.transform.DOScale(new Vector3(3f, 3f, 1f), 0.5f);
                firebullet.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).SetEase(Ease.InSine);

                attackcall(80, 1, 2);

                // The fire status goes on side 1 at side 1's status position (x -3.7), scaled by
                // side 2's boost: boost 0 gives 60, boost 2 gives 120.
                manager.statuscall(new Vector3(-3.7f, -5.5f, 0f), 1, 60 * (manager.boostget(2) + 2) / 2, 11, 27000, "炎弾", 5000);

                var particle = Instantiate(bombhitparticle);
                particle.transform.position = firebullet.transform.position;

                firebullet.transform.position = new Vector3(100000f, 0f, 0f);
            }

            if (actcode == 28 && timing2 > 3333 + 0)
            {
                actcode += 1;

                boostreset(2, 2);
            }






            if (manager.triggernum2 != 0)
            {
                manager.resetaction(2);
            }
        }






        // The CPU drives only the player 2 fighter offline. It acts only when side 2's cooldown
        // (cooltime index 1, written by coolset(2, ...)) has run out, both active fighters are
        // alive, gamestarttime is non-negative and gamefinishtime is not positive. Each action
        // branch returns, so at most one decision is made per frame.
        if(offline && manager.cooltime[1] <= 0 && playernumber.player == 2
            && manager.firsthp[0] > 0 && manager.secondhp[0] > 0 && manager.gamestarttime >= 0 && manager.gamefinishtime <= 0)
        {
            // Counts down in seconds. With a 1 s setting, the CPU waits about one second after its
            // cooldown ends before choosing.
            if(cpuwaittime > 0f)
            {
                cpuwaittime -= Time.deltaTime;
                return;
            }


            // Random.Range with int arguments excludes the max, so Range(1, 5) yields 1 to 4. This
            // change is tried about one time in four, and only while secondboost is at most 2.
            if(manager.secondboost <= 2 && Random.Range(1,5) == 1)
            {
                // Change to slot 1 or 2 when it holds a job 3 fighter with more than 150 HP. Slot
                // 1 is checked first, and the wait timer is re-armed.
                if (manager.secondjob[1] == 3 && manager.secondhp[1] > 150)
                {
                    cpuchangecall(1);
                    cpuwaittime = cpuwaittimedef;
                    return;
                }

                if (manager.secondjob[2] == 3 && manager.secondhp[2] > 150)
                {
                    cpuchangecall(2);
                    cpuwaittime = cpuwaittimedef;
                    return;
                }
            }



            // Defensive change. It applies when side 2's active fighter is under 200 HP,
            // secondlife is at least 2, status 13 is not present, and side 1's active job is 0 or
            // 2. The CPU then moves to a job 1 fighter in slot 1 or 2 with over 200 HP.
            if (manager.secondhp[0] < 200 && manager.secondlife >= 2 && manager.statuscheck(2, 13, "") == false)
            {
                if (manager.firstjob[0] == 0 || manager.firstjob[0] == 2)
                {
                    if (manager.secondhp[1] > 200 && manager.secondjob[1] == 1)
                    {
                        cpuchangecall(1);
                        cpuwaittime = cpuwaittimedef;
                        return;
                    }

                    if (manager.secondhp[2] > 200 && manager.secondjob[2] == 1)
                    {
                        cpuchangecall(2);
                        cpuwaittime = cpuwaittimedef;
                        return;
                    }
                }
            }

            // Casting the stance takes priority over random moves whenever side 2 lacks it.
            // secondactionstarttime is set to now so the actcode 13 timeline counts from this
            // frame.
            if (manager.statuscheck(2,1,"一撃の構え") == false)
            {
                secontroller.PlayOneShot(statusreadyse);
                cpuwaittime = cpuwaittimedef;
                manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                animator.SetTrigger("ichigekitrigger");
                actcode = 13;
                coolset(2, 1833);

                // The stance passes 0 as the boost argument, where the three shot, rain and flame
                // pass manager.secondboost.
                manager.callskill(2, 2, 1, 0);
                manager.boostactivate(2, 0);
                return;
            }




            // Range(1, 6) yields 1 to 5, one per case. Cases 3–5 break without acting when MP is
            // short, leaving cpuwaittime at or below 0, so the CPU rolls again on the next frame.
            int randomact = Random.Range(1, 6);

            switch (randomact)
            {
                case 1: //ノーマルショット
                    secontroller.PlayOneShot(readyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("oneshottrigger");
                    actcode = 1;
                    coolset(2, 1833);

                    manager.callskill(2, 0, 1, 0);
                    manager.boostactivate(2, 0);
                    break;



                case 2: //3連射
                    secontroller.PlayOneShot(readyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("threeshottrigger");
                    actcode = 5;
                    // The CPU's three-shot cooldown is 5016 ms, equal to that move's boost reset
                    // mark; a requested three shot sets 5166.
                    coolset(2, 5016);

                    manager.callskill(2, 1, 1, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                    break;


                case 3: //超速
                    if (manager.secondmp[0] < 30) break;

                    secontroller.PlayOneShot(readyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("ultrafasttrigger");
                    actcode = 15;
                    coolset(2, 500);
                    mpcall(30, 2);

                    manager.callskill(2, 0, 2, 0);
                    manager.boostactivate(2, 0);
                    break;


                case 4: //バレットレイン上
                    if (manager.secondmp[0] < 50) break;

                    secontroller.PlayOneShot(readyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("bulletraintrigger");
                    actcode = 19;
                    coolset(2, 3333);
                    mpcall(50, 2);

                    manager.callskill(2, 1, 2, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                    break;


                case 5: //フレイムショット
                    if (manager.secondmp[0] < 60) break;

                    secontroller.PlayOneShot(fireballse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("fireshottrigger");
                    actcode = 25;
                    coolset(2, 3500);
                    mpcall(60, 2);

                    // Same fireball setup as the requested flame shot, so the actcode 25 timeline
                    // starts from the same state.
                    firebullet.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    firebullet.transform.localScale = new Vector3(0f, 0f, 1f);
                    firebullet.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 1f);
                    firebullet.transform.localPosition = new Vector3(-3.4f, 6.6f, 0f);
                    firebullet.transform.DORotate(new Vector3(0f, 0f, -720f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InSine);


                    manager.callskill(2, 2, 2, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                    break;
            }




        }
    }

    /// <summary>
    /// Player numbers are 1-based and cooltime is 0-based: coolset(2, 500) writes cooltime[1].
    /// </summary>
    public void coolset(int player,int cooltime)
    {
        manager.cooltime[player - 1] = cooltime;
    }

    /// <summary>
    /// Sends damage only when target differs from manager.yournumber, scaled by the local player's
    /// boost. Offline, a hit on yournumber is still sent, scaled by side 2's boost. Online, a hit
    /// on yournumber sends nothing from this client. attack1magic2 passes through unchanged.
    /// Example: rate 100 with boost 2 gives 100*4/2 = 200.
    /// </summary>
    public void attackcall(int rate, int target, int attack1magic2 = 1)
    {
        if (target != manager.yournumber)
        {
            manager.attackcall(rate * (manager.boostget(manager.yournumber) + 2) / 2, target, attack1magic2);
        }
        else if (menucontroller.getoffline() == true)
        {
            manager.attackcall(rate * (manager.boostget(2) + 2) / 2, target, attack1magic2);
        }
    }

    /// <summary>
    /// Forwards to gamemanager. Every call shown checks the MP cost before calling.
    /// </summary>
    public void mpcall(int use, int target)
    {
        manager.mpuse(use, target);
    }

    /// <summary>
    /// Forwards to gamemanager. Callers pass 1 after shot moves and 2 after MP skills, matching the
    /// parameter name.
    /// </summary>
    public void boostreset(int place, int atk1mpw2def3)
    {
        manager.boostresetcall(place, atk1mpw2def3);
    }

    /// <summary>
    /// Starts a CPU change for side 2 to the given slot, passing false. On the manager it stores
    /// the slot in changenumcpu and sets changetimecpu to 1000.
    /// </summary>
    public void cpuchangecall(int number)
    {
        manager.prechangetrigger(2, number, false);
        manager.changetimecpu = 1000;
        manager.changenumcpu = number;
    }
}
