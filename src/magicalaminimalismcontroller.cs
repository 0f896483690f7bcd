/*
 * Runs one fighter's six skills for whichever side, 1 or 2, its playernumber component reports,
 * and in offline play also picks skills for side 2 as a computer opponent. Each frame Update reads
 * a skill request from the gamemanager (triggernum1 or triggernum2). It starts that skill by
 * setting actcode, a cooldown and, for magic skills, an MP cost, then clears the request with
 * resetaction. On later frames it compares the server-clock milliseconds elapsed since the side's
 * action start time against fixed thresholds, advancing actcode one stage at a time to spawn
 * effects, deal damage, apply statuses and reset boosts. The computer block starts the same
 * actcode sequences directly and stamps the start time itself, while the helpers at the end
 * forward cooldown, damage, MP, boost and switch requests to the gamemanager.
 */
using UnityEngine;
using Photon.Pun;
using DG.Tweening;

public class magicalaminimalismcontroller : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Every sound effect goes through this one source, and PlayOneShot lets clips from stages that
    /// follow each other closely overlap instead of cutting each other off.
    /// </summary>
    public AudioSource secontroller;
    private Animator animator;
    /// <summary>
    /// Found in Start on the object named "Main Camera". Every skill step reads or writes battle
    /// state through it, so that object must carry a gamemanager.
    /// </summary>
    private gamemanager manager;

    private playernumber playernumber; //自－他のみ

    //キャラ毎に追加

    public GameObject shothitparticle,magicafire,fire1, fire2, fire3,thundercloud,thunder,flash,wave,waterparticle;
    private GameObject thunder1, thundercloud1, thundercloud2, wave1; //生成後の管理位置

    /// <summary>
    /// Refreshed each frame from PhotonNetwork.ServerTimestamp, an int in milliseconds, so
    /// subtracting a stored start time gives the elapsed milliseconds that the stages compare
    /// against.
    /// </summary>
    private int currenttime; //合わせた時間

    /// <summary>
    /// Shared by both side branches. The values 1, 5, 10, 15, 20 and 25 start the six skills, and
    /// each passed threshold increments it once, so each stage block runs only on the frame it is
    /// reached. The final values 3, 6, 11, 17, 22 and 29 match no block and leave the object idle.
    /// </summary>
    private int actcode; //タイミングセンサー
    /// <summary>
    /// Cached in Start from menucontroller. It gates the computer-opponent block at the end of
    /// Update.
    /// </summary>
    private bool offline;

    /// <summary>
    /// cpuwaittime counts down in seconds between computer decisions and is refilled from
    /// cpuwaittimedef after each action. Both initializers are replaced in Start.
    /// </summary>
    private float cpuwaittime=2f,cpuwaittimedef=1f;

    //////////////////////////////////////////////////////

    public AudioClip readyse, shotse, movese, statusreadyse, ohirunese, firechargese, fireballse, thunderreadyse, thunderse, floodreadyse;

    /// <summary>
    /// The order matters: cpuwaittimedef is read from the menu before cpuwaittime is copied from
    /// it, so the first computer decision waits the menu delay rather than the 2-second
    /// initializer.
    /// </summary>
    void Start()
    {
        cpuwaittimedef = menucontroller.getcpuwaittime(); //cpu使用時のみ、現在唯一の通常攻撃が条件を満たすと発動するため、何秒かの猶予を持たせる。
        manager = GameObject.Find("Main Camera").GetComponent<gamemanager>();
        animator = GetComponent<Animator>(); 
        playernumber = GetComponent<playernumber>();
        offline = menucontroller.getoffline();
        cpuwaittime = cpuwaittimedef;
    }


    void Update()
    {
        currenttime = PhotonNetwork.ServerTimestamp;


        //     /////////////////////　１Ｐ・きゃらActions
        //キャラ毎に追加　趣旨にそっていなければ消しても構わない
        if (playernumber.player == 1 && manager.firsthp[0] > 0)
        {
            // Every stage threshold below is compared with this value. For example, the stick shot
            // hits once it passes 2133 and resets its boost after 4500.
            int time = currenttime - manager.firstactionstarttime; //やりたいことが都度変わるので、statusの個数ではない

            // A request is acted on in the frame it appears and cleared at the end of this block,
            // so each request starts at most one skill.
            if (manager.triggernum1 == 1) //通常移動じゃないので注意
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("stickshottrigger");
                actcode = 1;
                // The 4500 cooldown equals this skill's last stage threshold, where its boost is
                // reset.
                coolset(1, 4500);
                // The shot sound runs on DOTween's own delay timer, separate from the server-clock
                // stages below.
                DOVirtual.DelayedCall(2f, () => {
                    secontroller.PlayOneShot(shotse);
                });
            }
            else if (manager.triggernum1 == 2)
            {
                secontroller.PlayOneShot(statusreadyse);
                animator.SetTrigger("tensionuptrigger");
                actcode = 5;
                coolset(1, 4550);
            }
            else if (manager.triggernum1 == 3)
            {
                secontroller.PlayOneShot(ohirunese);
                animator.SetTrigger("ohirunetrigger");
                actcode = 10;
                // Nap's cooldown of 9916 runs past its only stage at 7666.
                coolset(1, 9916);
            }

            else if (manager.triggernum1 == 4)
            {
                // Magic skills start only with enough MP. Without it nothing happens, but
                // resetaction below still clears the request, so the request is dropped rather
                // than retried.
                if (manager.firstmp[0] >= 60)
                {
                    secontroller.PlayOneShot(firechargese);
                    animator.SetTrigger("burningtrigger");
                    actcode = 15;
                    coolset(1, 4500);
                    // The MP is spent at the moment the skill starts, before any of its stages
                    // run.
                    mpcall(60, 1);

                    // The three fire objects grow to 1.3 over 1.2 s and spin three full turns
                    // (-1080 degrees) over 1.75 s. FastBeyond360 keeps the whole rotation instead
                    // of taking the shortest path, and the spin ends as the 1750 ms launch stage
                    // fires.
                    fire1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                    fire2.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                    fire3.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                    fire1.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                    fire2.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                    fire3.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                }
            }


            else if (manager.triggernum1 == 5)
            {
                if (manager.firstmp[0] >= 70)
                {
                    secontroller.PlayOneShot(thunderreadyse);
                    animator.SetTrigger("thunderflashtrigger");
                    actcode = 20;
                    coolset(1, 5000);
                    mpcall(70, 1);
                    // The clouds are kept in fields because a later stage and a delayed callback
                    // move and destroy them.
                    thundercloud1 = Instantiate(thundercloud);
                    thundercloud1.transform.position = new Vector3(0f, 7f, 0f);
                    thundercloud1.transform.DOMove(new Vector3(3.4f, 3.3f, 0f), 1.5f);

                    thundercloud2 = Instantiate(thundercloud);
                    thundercloud2.transform.position = new Vector3(11f, 7f, 0f);
                    thundercloud2.transform.DOMove(new Vector3(5.6f, 2.8f, 0f), 1.5f);
                    // The negative x scale mirrors the second cloud so that the pair face each
                    // other.
                    thundercloud2.transform.localScale = new Vector3(-0.6f, 0.6f, 1f);
                }
            }

            else if (manager.triggernum1 == 6)
            {
                if (manager.firstmp[0] >= 50)
                {
                    secontroller.PlayOneShot(floodreadyse);
                    animator.SetTrigger("floodwavetrigger");
                    actcode = 25;
                    coolset(1, 5500);
                    mpcall(50, 1);
                }
            }


            // The stage checks are independent ifs in ascending order, so a late frame can run
            // several consecutive stages in the same frame.
            if (actcode == 1 && time > 2133)
            {
                actcode++;
                GameObject eff = Instantiate(shothitparticle);
                eff.transform.position = new Vector3(4.5f, -3f, 0f);
                // Rate 80 against side 2, with a third argument of 1 for a physical attack.
                // attackcall applies the boost multiplier.
                attackcall(80, 2, 1);
            }
            if (actcode == 2 && time > 4500)
            {
                actcode++;
                // The stick shot resets boost category 1 and the magic skills reset category 2.
                // The two status skills reset none in this file.
                boostreset(1, 1);
            }
            if (actcode == 5 && time > 2400)
            {
                actcode++;
                // Strength scales with the caster's boost as value*(boost+2)/2 in integer math: 40
                // at boost 0, 40*3/2 = 60 at boost 1 and 80 at boost 2. Status types 1 and 2 go on
                // side 1 for 20000, both under the same label.
                manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, (40 * (manager.boostget(1) + 2) / 2), 1, 20000, "テンションアップ");
                manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, (40 * (manager.boostget(1) + 2) / 2), 2, 20000, "テンションアップ");
            }
            if (actcode == 10 && time > 7666)
            {
                actcode++;
                // Nap applies four statuses to the caster for 30000: types 1 and 2 at 30 and types
                // 4 and 5 at 70 before scaling. At boost 1, for example, 70*3/2 = 105.
                manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, (30 * (manager.boostget(1) + 2) / 2), 1, 30000, "お昼寝");
                manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, (30 * (manager.boostget(1) + 2) / 2), 2, 30000, "お昼寝");
                manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, (70 * (manager.boostget(1) + 2) / 2), 4, 30000, "お昼寝");
                manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, (70 * (manager.boostget(1) + 2) / 2), 5, 30000, "お昼寝");
            }
            if (actcode == 15 && time > 1750)
            {
                secontroller.PlayOneShot(fireballse);
                actcode++;
                // Zero scale hides the charged fire objects, and fireball clones take their place
                // at the same positions. Hiding them this way lets the next cast grow them from
                // zero again.
                fire1.transform.localScale = new Vector3(0f, 0f, 0f);
                fire2.transform.localScale = new Vector3(0f, 0f, 0f);
                fire3.transform.localScale = new Vector3(0f, 0f, 0f);
                GameObject fireball1 = Instantiate(magicafire); 
                fireball1.transform.position = fire1.transform.position;
                // Each fireball gets the target side, a damage value of getstatus(2, 1) scaled by
                // (boost+2)/2, the current server time and a value proportional to the horizontal
                // distance to x = 4.5. A fire object at x = 1.5 gives (4.5 - 1.5) * 150 = 450.
                fireball1.GetComponent<magicafirecontroller>().targetset(2, (manager.getstatus(2, 1)) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp, (int)((4.5f - fire1.transform.position.x) * 150f));
                GameObject fireball2 = Instantiate(magicafire);
                fireball2.transform.position = fire2.transform.position;
                fireball2.GetComponent<magicafirecontroller>().targetset(2, (manager.getstatus(2, 1)) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp, (int)((4.5f - fire2.transform.position.x) * 150f));
                GameObject fireball3 = Instantiate(magicafire);
                fireball3.transform.position = fire3.transform.position;
                fireball3.GetComponent<magicafirecontroller>().targetset(2, (manager.getstatus(2, 1)) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp, (int)((4.5f - fire3.transform.position.x) * 150f));
            }
            if (actcode == 16 && time > 4500)
            {
                actcode++;
                boostreset(1, 2);
            }
            if (actcode == 20 && time > 1666)
            {
                secontroller.PlayOneShot(thunderse);
                actcode++;
                thunder1 = Instantiate(thunder);
                thunder1.transform.position = new Vector3(4.4f, -2.5f, 0f);           
                // A magic attack, with a third argument of 2, at rate 60 against side 2.
                attackcall(60, 2, 2);
                thunder1.transform.DOShakePosition(1f,0.7f,30,90);
                // Puts status type 14 with value 100 on the opponent. Here the boost lengthens the
                // duration rather than the strength: 15000 at boost 0 and 15000*3/2 = 22500 at
                // boost 1.
                manager.statuscall(new Vector3(0f, 0f, 0f), 2, 100, 14, (15000 * (manager.boostget(1) + 2) / 2), "サンダーフラッシュ");
                Instantiate(flash).transform.position = new Vector3(0f, 0f, 0f);
                // After 0.6 s the clouds return to their spawn points and the bolt fades over 1 s.
                // The callback reads the fields when it runs, and those objects are destroyed only
                // at the 5000 ms stage.
                DOVirtual.DelayedCall(0.6f, () => {
                    thundercloud1.transform.DOMove(new Vector3(0f, 7f, 0f), 1f).SetEase(Ease.Linear);
                    thundercloud2.transform.DOMove(new Vector3(11f, 7f, 0f), 1f).SetEase(Ease.Linear);
                    thunder1.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                });
            }
            if (actcode == 21 && time > 5000)
            {
                actcode++;
                // Cleanup at 5000 ms, matching the cooldown set when the skill started.
                Destroy(thunder1);
                Destroy(thundercloud1);
                Destroy(thundercloud2);
                boostreset(1, 2);
            }
            if (actcode == 25 && time > 666)
            {
                actcode++;
                // From 666 ms the wave rises from below the screen to its ready position over 1 s.
                wave1 = Instantiate(wave);
                wave1.transform.position = new Vector3(-5f, -8f, 0f);
                wave1.transform.DOMove(new Vector3(-2.7f, -2f, 0f), 1f);
            }
            if (actcode == 26 && time > 2000)
            {
                secontroller.PlayOneShot(fireballse);
                actcode++;
                // X and Y are separate tweens, so X keeps the default ease while Y drops linearly,
                // both over 0.6 s.
                wave1.transform.DOMoveX(10.5f, 0.6f); 
                wave1.transform.DOMoveY(-5f, 0.6f).SetEase(Ease.Linear);
            }
            if (actcode == 27 && time > 2200)
            {
                actcode++;
                GameObject eff = Instantiate(waterparticle);
                eff.transform.position = new Vector3(4.3f, -3.2f, 0f);
                // A rate-120 magic attack with defbreak true. selfdamage stays false, so
                // attackcall still applies its boost scaling.
                attackcall(120, 2, 2, 0, 0, false, "attack", true);
            }
            if (actcode == 28 && time > 5500)
            {
                actcode++;
                boostreset(1, 2);
                // The wave clone is destroyed only here, at 5500 ms.
                Destroy(wave1);
            }

            // Clears the request after reading it, whether or not an MP check let the skill start.
            if (manager.triggernum1 != 0)
                manager.resetaction(1);
        }

        //     /////////////////////　２Ｐ・きゃらActions
        //キャラ毎に追加　趣旨にそっていなければ消しても構わない
        if (playernumber.player == 2 && manager.secondhp[0] > 0)
        {
            // This block mirrors the side-1 block with x positions negated and the sides swapped.
            // Only one of the two blocks runs on a given object, because playernumber.player holds
            // a single value.
            int time = currenttime - manager.secondactionstarttime; //やりたいことが都度変わるので、statusの個数ではない
            if (manager.triggernum2 == 1) //通常移動じゃないので注意
            {
                secontroller.PlayOneShot(readyse);
                animator.SetTrigger("stickshottrigger");
                DOVirtual.DelayedCall(2f, () => {
                    secontroller.PlayOneShot(shotse);
                });
                actcode = 1;
                coolset(2, 4500);
            }
            else if (manager.triggernum2 == 2)
            {
                secontroller.PlayOneShot(statusreadyse);
                animator.SetTrigger("tensionuptrigger");
                actcode = 5;
                coolset(2, 4550);
            }
            else if (manager.triggernum2 == 3)
            {
                secontroller.PlayOneShot(ohirunese);
                animator.SetTrigger("ohirunetrigger");
                actcode = 10;
                coolset(2, 9916);
            }
            else if (manager.triggernum2 == 4)
            {
                if (manager.secondmp[0] >= 60)
                {
                    secontroller.PlayOneShot(firechargese);
                    animator.SetTrigger("burningtrigger");
                    actcode = 15;
                    coolset(2, 4500);
                    mpcall(60, 2);

                    fire1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                    fire2.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                    fire3.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                    fire1.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                    fire2.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                    fire3.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                }
            }
            else if (manager.triggernum2 == 5)
            {
                if (manager.secondmp[0] >= 70)
                {
                    secontroller.PlayOneShot(thunderreadyse);
                    animator.SetTrigger("thunderflashtrigger");
                    actcode = 20;
                    coolset(2, 5000);
                    mpcall(70, 2);
                    thundercloud1 = Instantiate(thundercloud);
                    thundercloud1.transform.position = new Vector3(0f, 7f, 0f);
                    thundercloud1.transform.DOMove(new Vector3(-3.4f, 3.3f, 0f), 1.5f);
                    // On this side the first cloud is the mirrored one, the reverse of side 1,
                    // because the pair is placed on the left.
                    thundercloud1.transform.localScale = new Vector3(-0.6f, 0.6f, 1f);
                    thundercloud2 = Instantiate(thundercloud);
                    thundercloud2.transform.position = new Vector3(-11f, 7f, 0f);
                    thundercloud2.transform.DOMove(new Vector3(-5.6f, 2.8f, 0f), 1.5f);
                }
            }
            else if (manager.triggernum2 == 6)
            {
                if (manager.secondmp[0] >= 50)
                {
                    secontroller.PlayOneShot(floodreadyse);
                    animator.SetTrigger("floodwavetrigger");
                    actcode = 25;
                    coolset(2, 5500);
                    mpcall(50, 2);
                }
            }

            if (actcode == 1 && time > 2133)
            {
                actcode++;
                GameObject eff = Instantiate(shothitparticle);
                eff.transform.position = new Vector3(-4.5f, -3f, 0f);
                attackcall(80, 1, 1);
            }
            if (actcode == 2 && time > 4500)
            {
                actcode++;
                boostreset(2, 1);
            }
            if (actcode == 5 && time > 2400)
            {
                actcode++;
                manager.statuscall(new Vector3(4.1f, -5.5f, 0f), 2, (40 * (manager.boostget(2) + 2) / 2), 1, 20000, "テンションアップ");
                manager.statuscall(new Vector3(4.1f, -5.5f, 0f), 2, (40 * (manager.boostget(2) + 2) / 2), 2, 20000, "テンションアップ");
            }
            if (actcode == 10 && time > 7666)
            {
                actcode++;
                manager.statuscall(new Vector3(4.1f, -5.5f, 0f), 2, (30 * (manager.boostget(2) + 2) / 2), 1, 30000, "お昼寝");
                manager.statuscall(new Vector3(4.1f, -5.5f, 0f), 2, (30 * (manager.boostget(2) + 2) / 2), 2, 30000, "お昼寝");
                manager.statuscall(new Vector3(4.1f, -5.5f, 0f), 2, (70 * (manager.boostget(2) + 2) / 2), 4, 30000, "お昼寝");
                manager.statuscall(new Vector3(4.1f, -5.5f, 0f), 2, (70 * (manager.boostget(2) + 2) / 2), 5, 30000, "お昼寝");
            }
            if (actcode == 15 && time > 1750)
            {
                secontroller.PlayOneShot(fireballse);
                actcode++;
                fire1.transform.localScale = new Vector3(0f, 0f, 0f);
                fire2.transform.localScale = new Vector3(0f, 0f, 0f);
                fire3.transform.localScale = new Vector3(0f, 0f, 0f);

                GameObject fireball1 = Instantiate(magicafire); 
                fireball1.transform.position = fire1.transform.position;
                // The distance uses 4.5 + x because the target sits at x = -4.5. A fire object at
                // x = -1.5 gives (4.5 - 1.5) * 150 = 450, and the damage reads getstatus(2, 2).
                fireball1.GetComponent<magicafirecontroller>().targetset(1, (manager.getstatus(2, 2)) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp, (int)((4.5f + fire1.transform.position.x) * 150f));
                GameObject fireball2 = Instantiate(magicafire);
                fireball2.transform.position = fire2.transform.position;
                fireball2.GetComponent<magicafirecontroller>().targetset(1, (manager.getstatus(2, 2)) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp, (int)((4.5f + fire2.transform.position.x) * 150f));
                GameObject fireball3 = Instantiate(magicafire);
                fireball3.transform.position = fire3.transform.position;
                fireball3.GetComponent<magicafirecontroller>().targetset(1, (manager.getstatus(2, 2)) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp, (int)((4.5f + fire3.transform.position.x) * 150f));
            }
            if (actcode == 16 && time > 4500)
            {
                actcode++;
                boostreset(2, 2);
            }
            if (actcode == 20 && time > 1666)
            {
                secontroller.PlayOneShot(thunderse);
                actcode++;
                thunder1 = Instantiate(thunder);
                thunder1.transform.position = new Vector3(-4.4f, -2.5f, 0f);
                thunder1.transform.DOShakePosition(1f, 0.7f, 30, 90);
                attackcall(60, 1, 2);
                manager.statuscall(new Vector3(0f, 0f, 0f), 1, 100, 14, (15000 * (manager.boostget(2) + 2) / 2), "サンダーフラッシュ");
                Instantiate(flash).transform.position = new Vector3(0f, 0f, 0f);
                DOVirtual.DelayedCall(0.6f, () => {
                    thundercloud1.transform.DOMove(new Vector3(0f, 7f, 0f), 1f).SetEase(Ease.Linear);
                    thundercloud2.transform.DOMove(new Vector3(-11f, 7f, 0f), 1f).SetEase(Ease.Linear);
                    thunder1.GetComponent<SpriteRenderer>().DOFade(0f, 1f).SetEase(Ease.Linear);
                });
            }
            if (actcode == 21 && time > 5000)
            {
                actcode++;
                Destroy(thunder1);
                Destroy(thundercloud1);
                Destroy(thundercloud2);
                boostreset(2, 2);
            }
            if (actcode == 25 && time > 666)
            {
                actcode++;
                wave1 = Instantiate(wave);
                // Flips the wave so it faces left before it sweeps toward x = -10.5.
                wave1.transform.localScale = new Vector3(-1f, 1f, 1f);
                wave1.transform.position = new Vector3(5f, -8f, 0f);
               wave1.transform.DOMove(new Vector3(2.7f, -2f, 0f), 1f);
            }
            if (actcode == 26 && time > 2000)
            {
                secontroller.PlayOneShot(fireballse);
                actcode++;
                wave1.transform.DOMoveX(-10.5f, 0.6f);
                wave1.transform.DOMoveY(-5f, 0.6f).SetEase(Ease.Linear);
            }
            if (actcode == 27 && time > 2200)
            {
                actcode++;
                GameObject eff = Instantiate(waterparticle);
                eff.transform.position = new Vector3(-4.3f, -3.2f, 0f);
                // Only side 2's water particle gets a z scale of -1; side 1 keeps the prefab
                // scale.
                eff.transform.localScale = new Vector3(1f, 1f, -1f);
                attackcall(120, 1, 2, 0, 0, false, "attack", true);
            }
            if (actcode == 28 && time > 5500)
            {
                actcode++;
                boostreset(2, 2);
                Destroy(wave1);
            }

            // Clears side 2's request the same way, even when an MP check stopped the skill.
            if (manager.triggernum2 != 0)
                manager.resetaction(2);
        }


        // The computer opponent acts only offline and only on the side-2 object. It also needs
        // side 2's cooldown, cooltime[1], to have run out, both front fighters alive, and the game
        // started and not yet finished.
        if (offline == true && manager.cooltime[1] <= 0 && playernumber.player == 2 && manager.firsthp[0] > 0 && manager.secondhp[0] > 0 && manager.gamestarttime >= 0 && manager.gamefinishtime <= 0) //キャラ毎に変更する
        {
            if (cpuwaittime > 0f)
            {
                // Counts down in real seconds. A decision is made on the first frame after it
                // reaches zero or below.
                cpuwaittime -= Time.deltaTime;
            }
            else
            {

                // Random.Range with int bounds excludes the upper bound, so it returns 1 to 4, a
                // one-in-four chance tried only while secondboost is at most 2. The first bench
                // slot that has job 3 and over 150 HP is swapped in, checking slot 1 before slot
                // 2.
                if (manager.secondboost <= 2 && Random.Range(1, 5) == 1)
                {
                    if (manager.secondjob[1] == 3 && manager.secondhp[1] > 150)
                    {
                        cpuchangecall(1);
                        cpuwaittime = cpuwaittimedef;
                        // Returning ends this frame's Update, since a switch takes the place of
                        // choosing a skill.
                        return;
                    }
                    else if (manager.secondjob[2] == 3 && manager.secondhp[2] > 150)
                    {
                        cpuchangecall(2);
                        cpuwaittime = cpuwaittimedef;
                        return;
                    }
                }
                // Applies when the front fighter is below 200 HP, at least two lives remain and
                // side 2 has no status 13. If the opponent's front job is also 0 or 2, a bench
                // fighter with job 1 and over 200 HP is swapped in.
                if (manager.secondhp[0] < 200 && manager.secondlife >= 2 && manager.statuscheck(2, 13, "", false) == false)
                {
                    if (manager.firstjob[0] == 0 || manager.firstjob[0] == 2)
                    {
                        if (manager.secondhp[1] > 200 && manager.secondjob[1] == 1)
                        {
                            cpuchangecall(1);
                            cpuwaittime = cpuwaittimedef;
                            return;
                        }
                        else if (manager.secondhp[2] > 200 && manager.secondjob[2] == 1)
                        {
                            cpuchangecall(2);
                            cpuwaittime = cpuwaittimedef;
                            return;
                        }
                    }
                }
                //cpu準備
                if (manager.secondhp[0] < 150 || manager.secondmp[0] < 50 && (manager.firstjob[0] == 1 || manager.firstjob[0] == 3)) //キャラ毎に変更する
                {
                    //お昼寝
                    secontroller.PlayOneShot(ohirunese);
                    // Because && binds tighter than ||, nap is chosen when HP is below 150, or
                    // when MP is below 50 and the opponent's front job is 1 or 3. For example, HP
                    // 100 with full MP still picks nap.
                    cpuwaittime = cpuwaittimedef;
                    // The computer bypasses triggernum2, so it stamps the action start time
                    // itself. From the next frame the side-2 stage checks above run this actcode,
                    // with time counted from this moment.
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("ohirunetrigger");
                    actcode = 10;
                    coolset(2, 9916);
                    // Only the computer path calls callskill and boostactivate. It passes
                    // secondboost for nap, flood, fireball and thunder, and 0 for tension up and
                    // the stick shot.
                    manager.callskill(2, 2, 1, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                }
                else if (manager.statuscheck(2, 1, "テンションアップ", false) == false)
                {
                    //テンションアップ
                    secontroller.PlayOneShot(statusreadyse);
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("tensionuptrigger");
                    actcode = 5;
                    coolset(2, 4550);
                    manager.callskill(2, 1, 1, 0);
                    manager.boostactivate(2, 0);
                }
                else if (manager.secondmp[0] >= 50 && manager.seconddef[0] > 50)
                {
                    //フラッドウェーブ
                    secontroller.PlayOneShot(floodreadyse);
                    // Flood is reached only once tension up is already active, and needs at least
                    // 50 MP and seconddef[0] above 50.
                    cpuwaittime = cpuwaittimedef;
                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                    animator.SetTrigger("floodwavetrigger");
                    actcode = 25;
                    coolset(2, 5500);
                    mpcall(50, 2);
                    manager.callskill(2, 2, 2, manager.secondboost);
                    manager.boostactivate(2, manager.secondboost);
                }
                else
                {
                    // Picks 1, 2 or 3 with equal chance. If the chosen magic skill lacks MP, or
                    // status 14 is already on side 1 for thunder, nothing is done and cpuwaittime
                    // is not refilled, so a new roll happens the next frame.
                    int cpuact = Random.Range(1, 4);
                    if (cpuact == 1)
                    {
                        //スティックショット
                        secontroller.PlayOneShot(readyse);
                        cpuwaittime = cpuwaittimedef;
                        manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                        animator.SetTrigger("stickshottrigger");
                        actcode = 1;
                        coolset(2, 4500);
                        manager.callskill(2, 0, 1, 0);
                        manager.boostactivate(2, 0);
                        DOVirtual.DelayedCall(2f, () => {
                            secontroller.PlayOneShot(shotse);
                        });
                    }
                    else if (cpuact == 2)
                    {
                        if (manager.secondmp[0] >= 60)
                        {
                            //ファイアーボール
                            secontroller.PlayOneShot(firechargese);
                            cpuwaittime = cpuwaittimedef;
                            manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                            animator.SetTrigger("burningtrigger");
                            actcode = 15;
                            coolset(2, 4500);
                            mpcall(60, 2);
                            fire1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                            fire2.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                            fire3.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1.2f);
                            fire1.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                            fire2.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                            fire3.transform.DORotate(new Vector3(0f, 0f, -1080f), 1.75f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
                            manager.callskill(2, 0, 2, manager.secondboost);
                            manager.boostactivate(2, manager.secondboost);
                        }
                    }
                    else if (cpuact == 3)
                    {
                        if (manager.secondmp[0] >= 70 && manager.statuscheck(1, 14, "サンダーフラッシュ", false) == false)
                        {
                            //サンダーフラッシュ
                            secontroller.PlayOneShot(thunderreadyse);
                            cpuwaittime = cpuwaittimedef;
                            manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                            animator.SetTrigger("thunderflashtrigger");
                            actcode = 20;
                            coolset(2, 5000);
                            mpcall(70, 2);
                            thundercloud1 = Instantiate(thundercloud);
                            thundercloud1.transform.position = new Vector3(0f, 7f, 0f);
                            thundercloud1.transform.DOMove(new Vector3(-3.4f, 3.3f, 0f), 1.5f);
                            thundercloud1.transform.localScale = new Vector3(-0.6f, 0.6f, 1f);
                            thundercloud2 = Instantiate(thundercloud);
                            thundercloud2.transform.position = new Vector3(-11f, 7f, 0f);
                            thundercloud2.transform.DOMove(new Vector3(-5.6f, 2.8f, 0f), 1.5f);
                            manager.callskill(2, 1, 2, manager.secondboost);
                            manager.boostactivate(2, manager.secondboost);
                        }
                    }
                }
            }
        }
    }


    //共通関数
    public void coolset(int player, int cooltime)
    {
        // Sides are 1-based here but the array is 0-based, so coolset(2, 4500) writes cooltime[1],
        // the value the computer check waits on.
        manager.cooltime[player - 1] = cooltime;
    }

    /// <summary>
    /// Only one client sends the damage: an ordinary attack is sent when the target is not the
    /// local side (yournumber), and a self-damage call only when it is. Ordinary rates are scaled
    /// by the local side's boost as rate*(boost+2)/2, so 80 at boost 2 becomes 160, while self
    /// damage is sent unscaled.
    /// </summary>
    public void attackcall(int rate, int target, int attack1magic2 = 1, int originalatk = 0, int originaldamage = 0, bool selfdamage = false, string originaltype = "attack", bool defbreak = false)
    {
        if (target != manager.yournumber && selfdamage == false || target == manager.yournumber && selfdamage == true)
        {
            if (selfdamage == false)
            {                
                manager.attackcall(rate * (manager.boostget(manager.yournumber) + 2) / 2, target, attack1magic2, originalatk, originaldamage, originaltype, defbreak);
            }
            else
            {
                manager.attackcall(rate, target, attack1magic2, originalatk, originaldamage, originaltype, defbreak);
            }
        }
        else if (menucontroller.getoffline())
        {
            // In the remaining case, and only offline, the attack is still sent, scaled by side
            // 2's boost. The caller's originalatk, originaldamage, originaltype and defbreak are
            // replaced by 0, 0, "attack" and false.
            manager.attackcall(rate * (manager.boostget(2) + 2) / 2, target, attack1magic2, 0, 0, "attack", false);
        }
    }
    public void mpcall(int use, int target)
    {
        // use is the MP amount and target the side that pays it.
        manager.mpuse(use, target);
    }


    public void boostreset(int place, int atk1mpw2def3)
    {
        // atk1mpw2def3 picks the boost category to reset; this file passes only 1 and 2.
        manager.boostresetcall(place, atk1mpw2def3);
    }


    public void cpuchangecall(int number)
    {
        // Swaps side 2's front fighter with the given bench slot through prechangetrigger, then
        // records a change time of 1000 and the slot number in the manager's computer fields.
        manager.prechangetrigger(2, number, false);
        manager.changetimecpu = 1000;
        manager.changenumcpu = number;
    }


}
