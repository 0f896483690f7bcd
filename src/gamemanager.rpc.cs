/*
 * Runs the battle state of two sides over Photon RPCs: shield and HP damage, MP spending, boost
 * activation and reset, the shared match time, and switching or rotating characters. A side number
 * of 1 picks the first side, and any other value picks the second. Each RPC changes per-side
 * arrays and counters held by the rest of the partial class, then plays feedback: a sound through
 * secontroller, prefabs made with Instantiate, and DOTween shakes or value tweens. Character stats
 * sit in parallel arrays where slot 0 is the active character and slots 1 and 2 are reserves.
 * Skill arrays hold three entries per slot, at index slot*3 + i. A switch takes two calls:
 * prechangetrigger first tweens the bar effect values up to 1 and sets a cooldown, then
 * changetrigger moves the data, respawns the active character and tweens those values back to 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using Cinemachine;
using Photon.Pun;
using Photon.Realtime;
using Photon.Chat;
using ExitGames.Client.Photon;
using System.Runtime.Serialization.Formatters.Binary;


public partial class gamemanager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Lowers shield entry i of the chosen side by decrease and plays a hit particle at that side.
    /// The particle is flipped with localScale x = -1 on the second side so it faces the other way.
    /// When the entry falls to zero or below, it is clamped to 0. The effect object it points to
    /// (the index stored in firstdamageshieldobj[i]) is then hidden and the side's effect count
    /// drops by one. Example: a shield of 30 hit for 50 gives -20, which is stored as 0 and hides
    /// its effect.
    /// </summary>
    [PunRPC] public void decreaseshield(int target, int decrease, int i){
        secontroller.PlayOneShot(damageshieldse);
        if(target == 1){
            firstdamageshield[i] -= decrease;
            GameObject damageparticle = Instantiate(damageshieldparticle);
            damageparticle.transform.position = new Vector3(-5, -2.5f, 0);
            damageparticle.transform.localScale = new Vector3(1, 1, 1);
            // The clamp keeps a broken shield at exactly 0 and never negative for any later
            // reader.
            if(firstdamageshield[i] <= 0){
                firstdamageshield[i] = 0;
                firsteffects[firstdamageshieldobj[i]].SetActive(false);
                firsteffectcount--;
            }
        }else{
            // Second-side mirror of the branch above, using the second side's arrays and an x
            // position of +5.
            seconddamageshield[i] -= decrease;
            GameObject damageparticle = Instantiate(damageshieldparticle);
            damageparticle.transform.position = new Vector3(5f, -2.5f, 0f);
            damageparticle.transform.localScale = new Vector3(-1, 1, 1);
            if(seconddamageshield[i] <= 0){
                seconddamageshield[i] = 0;
                secondeffects[seconddamageshieldobj[i]].SetActive(false);
                secondeffectcount--;
            }
        }
        

        
    }

    /// <summary>
    /// Plays the defence-break sound and spawns the four defbreaks prefabs at the chosen side. It
    /// then shows a damage number of size 25 and value 0, labelled with the fixed type string.
    /// calldamage is called directly here, not sent as an RPC, so each client that runs this RPC
    /// shows the number locally.
    /// </summary>
    [PunRPC] public void defbreakeffect(int place){
        secontroller.PlayOneShot(defbreakse);
        if(place == 1){
            // Uses indices 0 to 3, so defbreaks must hold at least four prefabs.
            for(int i = 0; i < 4; i++){
                GameObject defgo = Instantiate(defbreaks[i]);
                defgo.transform.position = new Vector3(-4.5f, -3.5f, 0);
            }
            calldamage(1, 25, 0, "防御無視");
        }else{
            for(int i = 0; i < 4; i++){
                GameObject defgo = Instantiate(defbreaks[i]);
                defgo.transform.position = new Vector3(+4.5f, -3.5f, 0);
            }
            calldamage(2, 25, 0, "防御無視");
        }
    }

    /// <summary>
    /// Applies damage to the active character (slot 0) of the target side, but only while that
    /// character still has HP above 0. A damage of 0 still runs the whole path, including the
    /// shake, but plays no hit sound.
    /// </summary>
    [PunRPC] public void attackhit(int target, int damage){
        if(damage != 0){
            secontroller.PlayOneShot(attackhitse);
        }
        // The inner check blocks the hit when the other side has secondlife == 1 and its active HP
        // is 0 or below. So damage is not dealt to the first side while the second side's last
        // character is down.
        if(target == 1 && firsthp[0] > 0){
            if(secondlife != 1 || secondhp[0] > 0){
                // Shake strength is damage as a share of max HP, scaled so a hit equal to max HP
                // gives 40, then clamped to 4..40. Example: 150 damage against 1000 max HP gives
                // 6. 50 damage gives 2, which is raised to 4. 2000 damage gives 80, which is
                // capped at 40. The character shakes by shakemultiple/20 units (0.2 to 2), and the
                // bar shakes by the full value.
                float shakemultiple = damage * 40f / firstmaxhp[0];
                if(shakemultiple > 40){
                    shakemultiple = 40;
                }
                if(shakemultiple < 4){
                    shakemultiple = 4;
                }
                firsthp[0] -= damage;
                // Damage dealt to the first side adds to seconddamage, so each side's total counts
                // the damage it caused. The HP delay timer is restarted at 10000, unlike the 1000
                // that changetrigger sets.
                seconddamage+= damage;
                firsthpdelaytime = 10000;
                // DOComplete finishes any running tween on the transform first, so a new shake
                // starts from the rest position and does not stack on a shake that is still
                // running.
                firstcharacter.transform.DOComplete();
                firstcharacter.transform.DOShakePosition(0.5f, shakemultiple/20, 20, 90, false, true);
                firstbar.transform.DOComplete();
                firstbar.transform.DOShakePosition(0.5f, shakemultiple, 20, 90, false, true);
                // Records the order in which the sides go down. The first side to reach 0 HP gets
                // 1. If the other side already has 1, this side gets 2. It is set only while still
                // 0, so later hits cannot change it. Example: second falls first and gets 1, then
                // first falls and gets 2.
                if(firsthp[0] <= 0 && firstkillpoint == 0){
                    if(secondkillpoint == 1){
                        firstkillpoint = 2;
                    }else{
                        firstkillpoint = 1;
                    }
                }
            }
        }else if(target == 2 && secondhp[0] > 0){
            // Mirror of the first-side branch, with the roles of firstlife and secondlife swapped.
            if(firstlife != 1 || firsthp[0] > 0){
                float shakemultiple = damage * 40f / secondmaxhp[0];
                if(shakemultiple > 40){
                    shakemultiple = 40;
                }
                if(shakemultiple < 4){
                    shakemultiple = 4;
                }
                secondhp[0] -= damage;
                firstdamage+= damage;
                secondhpdelaytime = 10000;
                // Only the second side guards against a missing character object before shaking
                // it; the bar is shaken either way.
                if(secondcharacter != null){
                    secondcharacter.transform.DOComplete();
                    secondcharacter.transform.DOShakePosition(0.5f, shakemultiple/20, 20, 90, false, true);
                }
                secondbar.transform.DOComplete();
                secondbar.transform.DOShakePosition(0.5f, shakemultiple, 20, 90, false, true);
                if(secondhp[0] <= 0 && secondkillpoint == 0){
                    if(firstkillpoint == 1){
                        secondkillpoint = 2;
                    }else{
                        secondkillpoint = 1;
                    }
                }
                // In practice mode, every hit that lands on the second side adds to the combo. The
                // counter goes up by 1, combotime restarts at 5000, and the damage is added to
                // combodamage.
                if(menucontroller.getpractice()){
                    combo ++;
                    combotime = 5000;
                    combodamage += damage;
                }
            }
        }
    }
    /// <summary>
    /// Subtracts use from the active character's MP on the target side, with no lower bound. It
    /// restarts that side's MP delay timer at 10000.
    /// </summary>
    [PunRPC] public void mpuse(int use, int target){
        if(target == 1){
            firstmp[0] -= use;
            firstmpdelaytime = 10000;
        }else{
            secondmp[0] -= use;
            secondmpdelaytime = 10000;
        }
    }
    /// <summary>
    /// Passes all four arguments unchanged to effectcontroller.damageeffectgo, which draws the
    /// damage display.
    /// </summary>
    [PunRPC] public void calldamage(int place, int size, int value, string type){
        effectcontroller.damageeffectgo(place, size, value, type);
    }
    /// <summary>
    /// Sets the side's active boost level to use and takes the same amount from its boost pool. It
    /// spawns one wave particle per level, so use 3 lowers the pool by 3 and makes three particles.
    /// A use of 0 sets the active level to 0 with no sound and no particles.
    /// </summary>
    [PunRPC] public void boostactivate(int place, int use){
        
        if(place == 1){
            if(use != 0){
                secontroller.PlayOneShot(boostactivatese);
            }
            
            firstboostactive = use;
            firstboost -= use;
            for(int i = 0; i < use; i++){
                GameObject boostwave = Instantiate(boostwaveparticle);
                boostwave.transform.position = new Vector3(-5, -2.5f, 0);
            }
        }else{
            if(use != 0){
                secontroller.PlayOneShot(boostactivatese);
            }
            
            secondboostactive = use;
            secondboost -= use;
            for(int i = 0; i < use; i++){
                GameObject boostwave = Instantiate(boostwaveparticle);
                boostwave.transform.position = new Vector3(5, -2.5f, 0);
            }
        }
    }

    /// <summary>
    /// Clears the active boost level of the chosen side; only place decides which side is cleared.
    /// </summary>
    [PunRPC] public void boostreset(int place, int atk1mpw2def3){
        if(place == 1){
            firstboostactive = 0;
        }else{
            secondboostactive = 0;
        }
    }

    /// <summary>
    /// Returns the active level stored by boostactivate, or 0 after boostreset. Any place other
    /// than 1 reads the second side.
    /// </summary>
    public int boostget(int place){
        int value = 0;
        if(place == 1){
            value = firstboostactive;
        }else{
            value = secondboostactive;
        }
        return value;
    }

    /// <summary>
    /// Overwrites currenttime with the sent value so all clients count from the same time.
    /// </summary>
    [PunRPC] public void matchstarttimeset(int time){
        currenttime = time;
    }

    /// <summary>
    /// Maps job 0 to 3 to a one-letter code or a full name, depending on shortname. Any other job
    /// value returns the initial empty string.
    /// </summary>
    public string getjobname(int job, bool shortname){
        string name = "";
        if(shortname){
            switch(job){
                case 0:
                name = "A";
                break;

                case 1:
                name = "T";
                break;

                case 2:
                name = "W";
                break;

                case 3:
                name = "B";
                break;
            }
        }else{
            switch(job){
                case 0:
                name = "ATTACKER";
                break;

                case 1:
                name = "TANK";
                break;

                case 2:
                name = "WIZARD";
                break;

                case 3:
                name = "BOOSTER";
                break;
            }
        }
        return name;
    }

    /// <summary>
    /// Gives each job 0 to 3 an opaque colour. For example, job 1 gives RGB (0, 0.4, 0.8).
    /// </summary>
    public Color getjobcolor(int job){
        // Any job outside 0 to 3 keeps this fully transparent default, since its alpha is 0.
        Color color = new Color(0, 0, 0, 0);
        switch(job){
            case 0:
            color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            break;

            case 1:
            color = new Color(0.0f, 0.4f, 0.8f, 1.0f);
            break;

            case 2:
            color = new Color(1.0f, 0.2f, 0.9f, 1.0f);
            break;
            
            case 3:
            color = new Color(1.0f, 0.6f, 0.0f, 1.0f);
            break;
        }
        return color;
    }

    /// <summary>
    /// First half of a switch. It plays the warp sound, places the change object at the side, and
    /// sets that side's cooldown in cooltime[0] or cooltime[1] to 2000.
    /// </summary>
    [PunRPC] public void prechangetrigger(int playernumber, int changenumber, bool killed = false){
        secontroller.PlayOneShot(warpse);
        if(playernumber == 1){
            GameObject changego = Instantiate(changeobject);
            changego.transform.position = new Vector3(-4.5f, -2.5f, 0);
            cooltime[0] = 2000;
            // DOTween.To drives the float field through the getter and setter lambdas. It moves
            // from its current value to 1 over 1 second, and changetrigger later tweens the same
            // fields back to 0. A normal switch lights the active slot's bar. A knockout lights
            // killedbareffect instead and slides sub status bar 1 to x -381.7 and bar 0 to y 450.
            if(!killed){
                DOTween.To(()=> firstchangebareffect[0], n => firstchangebareffect[0] = n, 1, 1);
            }else{
                DOTween.To(()=> killedbareffect[0], n => killedbareffect[0] = n, 1, 1);
                firstsubstatusbars[1].transform.DOLocalMoveX(-381.7f, 0.5f);
                firstsubstatusbars[0].transform.DOLocalMoveY(450, 0.5f);
            }
            
            // The bar of reserve slot 1 is tweened only on a normal switch. Any changenumber other
            // than 1 tweens slot 2's bar, whether killed is set or not.
            if(changenumber == 1){
                if(!killed){
                    DOTween.To(()=> firstchangebareffect[1], n => firstchangebareffect[1] = n, 1, 1);
                }
            }else{
                DOTween.To(()=> firstchangebareffect[2], n => firstchangebareffect[2] = n, 1, 1);
            }
        }else{
            // Second-side mirror, with x positions of +4.5 and +381.7 and index 1 of cooltime and
            // killedbareffect.
            GameObject changego = Instantiate(changeobject);
            changego.transform.position = new Vector3(4.5f, -2.5f, 0);
            cooltime[1] = 2000;
            if(!killed){
                DOTween.To(()=> secondchangebareffect[0], n => secondchangebareffect[0] = n, 1, 1);
            }else{
                DOTween.To(()=> killedbareffect[1], n => killedbareffect[1] = n, 1, 1);
                secondsubstatusbars[1].transform.DOLocalMoveX(381.7f, 0.5f);
                secondsubstatusbars[0].transform.DOLocalMoveY(450, 0.5f);
            }
            
            if(changenumber == 1){
                if(!killed){
                    DOTween.To(()=> secondchangebareffect[1], n => secondchangebareffect[1] = n, 1, 1);
                }
            }else{
                DOTween.To(()=> secondchangebareffect[2], n => secondchangebareffect[2] = n, 1, 1);
            }
        }
    }

    /// <summary>
    /// Second half of a switch, with two modes chosen by killed. A normal switch swaps slot 0 with
    /// slot changenumber. A knockout shifts the reserves forward and puts the fallen character at
    /// the back. Both modes respawn the active character, reset the HP and MP display values, and
    /// tween the bar effects back to 0.
    /// </summary>
    [PunRPC] public void changetrigger(int playernumber, int changenumber, bool killed = false){
        
        if(!killed){
            if(playernumber == 1){
                // Three-step swap for each stat. The target slot is saved into locals, slot 0 is
                // copied into the target slot, then the locals are written into slot 0. Every
                // field must take part, or stats from two characters would mix.
                int caranumber = firstcharanumber[changenumber];
                int maxhp = firstmaxhp[changenumber];
                int maxmp = firstmaxmp[changenumber];
                int hp = firsthp[changenumber];
                int mp = firstmp[changenumber];
                int atk = firstatk[changenumber];
                int mpw = firstmpw[changenumber];
                int def = firstdef[changenumber];
                int bsp = firstbsp[changenumber];
                int job = firstjob[changenumber];
                string charaname = firstcharaname[changenumber];
                
                firstcharanumber[changenumber] = firstcharanumber[0];
                firstmaxhp[changenumber] = firstmaxhp[0];
                firstmaxmp[changenumber] = firstmaxmp[0];
                firsthp[changenumber] = firsthp[0];
                firstmp[changenumber] = firstmp[0];
                firstatk[changenumber] = firstatk[0];
                firstmpw[changenumber] = firstmpw[0];
                firstdef[changenumber] = firstdef[0];
                firstbsp[changenumber] = firstbsp[0];
                firstjob[changenumber] = firstjob[0];
                firstcharaname[changenumber] = firstcharaname[0];


                firstcharanumber[0] = caranumber;
                firstmaxhp[0] = maxhp;
                firstmaxmp[0] = maxmp;
                firsthp[0] = hp;
                firstmp[0] = mp;
                firstatk[0] = atk;
                firstmpw[0] = mpw;
                firstdef[0] = def;
                firstbsp[0] = bsp;
                firstjob[0] = job;
                firstcharaname[0] = charaname;
                
                // Skill arrays use three entries per character slot, so changenumber 2 swaps
                // entries 6, 7 and 8 with 0, 1 and 2. The same loop redraws all three portrait
                // windows from the swapped charanumber values. Only slot 0 asks returnspritepos
                // for the active position.
                for(int i = 0;i < 3;i++){
                    int needmp = firstneedmp[i+changenumber*3];
                    string attackname = firstattackname[i+changenumber*3];
                    string magicname = firstmagicname[i+changenumber*3];

                    firstneedmp[i+changenumber*3] = firstneedmp[i];
                    firstattackname[i+changenumber*3] = firstattackname[i];
                    firstmagicname[i+changenumber*3] = firstmagicname[i];

                    firstneedmp[i] = needmp;
                    firstattackname[i] = attackname;
                    firstmagicname[i] = magicname;

                    firstcharacterwindows[i].GetComponent<Image>().sprite = this.characterspritereturner.returnsprite(firstcharanumber[i]);
                    firstcharacterwindows[i].GetComponent<Image>().SetNativeSize();
                    firstcharacterwindows[i].transform.localPosition = this.characterspritereturner.returnspritepos(firstcharanumber[i], i == 0);
                }
                // Copies the new active HP and MP into the effect values. It sets the delay timers
                // to 1000, shorter than the 10000 set after a hit or MP use.
                firsteffecthp = firsthp[0];
                firsteffectmp = firstmp[0];
                firsthpdelaytime = 1000;
                firstmpdelaytime = 1000;
                // The old character object is destroyed before spawncharacter builds the one for
                // the new slot 0 charanumber. The knockout path below spawns without destroying
                // here.
                Destroy(firstcharacter);
                spawncharacter(playernumber, firstcharanumber[0]);
                // Brings the values raised in prechangetrigger back to 0 over 1 second with InSine
                // easing. Only the reserve slot's bar that was switched in is tweened.
                DOTween.To(()=> firstchangebareffect[0], n => firstchangebareffect[0] = n, 0, 1).SetEase(Ease.InSine);
                
                if(changenumber == 1){
                    DOTween.To(()=> firstchangebareffect[1], n => firstchangebareffect[1] = n, 0, 1).SetEase(Ease.InSine);
                }else{
                    DOTween.To(()=> firstchangebareffect[2], n => firstchangebareffect[2] = n, 0, 1).SetEase(Ease.InSine);
                }
                for(int i = 0;i < 3;i++){
                    firstcharatext[i].GetComponent<Text>().text = firstcharaname[i];
                }

                // attackintros and magicintros belong only to the local player, so they are
                // swapped only when the switching side is this client's own side. They use the
                // same slot*3 layout.
                if(yournumber == 1){
                    string attackintro;
                    string magicintro;
                    for(int i = 0;i < 3;i++){
                        attackintro = attackintros[i+changenumber*3];
                        magicintro = magicintros[i+changenumber*3];
                        
                        attackintros[i+changenumber*3] = attackintros[i];
                        magicintros[i+changenumber*3] = magicintros[i];

                        attackintros[i] = attackintro;
                        magicintros[i] = magicintro;
                    }
                }
            }else{
                // Second-side mirror of the normal swap.
                int caranumber = secondcharanumber[changenumber];
                int maxhp = secondmaxhp[changenumber];
                int maxmp = secondmaxmp[changenumber];
                int hp = secondhp[changenumber];
                int mp = secondmp[changenumber];
                int atk = secondatk[changenumber];
                int mpw = secondmpw[changenumber];
                int def = seconddef[changenumber];
                int bsp = secondbsp[changenumber];
                int job = secondjob[changenumber];
                string charaname = secondcharaname[changenumber];
                
                secondcharanumber[changenumber] = secondcharanumber[0];
                secondmaxhp[changenumber] = secondmaxhp[0];
                secondmaxmp[changenumber] = secondmaxmp[0];
                secondhp[changenumber] = secondhp[0];
                secondmp[changenumber] = secondmp[0];
                secondatk[changenumber] = secondatk[0];
                secondmpw[changenumber] = secondmpw[0];
                seconddef[changenumber] = seconddef[0];
                secondbsp[changenumber] = secondbsp[0];
                secondjob[changenumber] = secondjob[0];
                secondcharaname[changenumber] = secondcharaname[0];


                secondcharanumber[0] = caranumber;
                secondmaxhp[0] = maxhp;
                secondmaxmp[0] = maxmp;
                secondhp[0] = hp;
                secondmp[0] = mp;
                secondatk[0] = atk;
                secondmpw[0] = mpw;
                seconddef[0] = def;
                secondbsp[0] = bsp;
                secondjob[0] = job;
                secondcharaname[0] = charaname;
                // Skill swap and portrait redraw for the second side, with the same slot*3
                // indexing.
                for(int i = 0;i < 3;i++){
                    int needmp = secondneedmp[i+changenumber*3];
                    string attackname = secondattackname[i+changenumber*3];
                    string magicname = secondmagicname[i+changenumber*3];

                    secondneedmp[i+changenumber*3] = secondneedmp[i];
                    secondattackname[i+changenumber*3] = secondattackname[i];
                    secondmagicname[i+changenumber*3] = secondmagicname[i];

                    secondneedmp[i] = needmp;
                    secondattackname[i] = attackname;
                    secondmagicname[i] = magicname;

                    secondcharacterwindows[i].GetComponent<Image>().sprite = this.characterspritereturner.returnsprite(secondcharanumber[i]);
                    secondcharacterwindows[i].GetComponent<Image>().SetNativeSize();
                    secondcharacterwindows[i].transform.localPosition = this.characterspritereturner.returnspritepos(secondcharanumber[i], i == 0);
                }
                secondeffecthp = secondhp[0];
                secondeffectmp = secondmp[0];
                secondhpdelaytime = 1000;
                secondmpdelaytime = 1000;
                Destroy(secondcharacter);
                spawncharacter(playernumber, secondcharanumber[0]);
                DOTween.To(()=> secondchangebareffect[0], n => secondchangebareffect[0] = n, 0, 1).SetEase(Ease.InSine);
                
                if(changenumber == 1){
                    DOTween.To(()=> secondchangebareffect[1], n => secondchangebareffect[1] = n, 0, 1).SetEase(Ease.InSine);
                }else{
                    DOTween.To(()=> secondchangebareffect[2], n => secondchangebareffect[2] = n, 0, 1).SetEase(Ease.InSine);
                }
                for(int i = 0;i < 3;i++){
                    secondcharatext[i].GetComponent<Text>().text = secondcharaname[i];
                }
                // Only the client whose yournumber is 2 swaps its intro texts.
                if(yournumber == 2){
                    string attackintro;
                    string magicintro;
                    for(int i = 0;i < 3;i++){
                        attackintro = attackintros[i+changenumber*3];
                        magicintro = magicintros[i+changenumber*3];
                        
                        attackintros[i+changenumber*3] = attackintros[i];
                        magicintros[i+changenumber*3] = magicintros[i];

                        attackintros[i] = attackintro;
                        magicintros[i] = magicintro;
                    }
                }
            }
        }else{
            // Knockout rotation. It runs only while that side's killpoint is still 0; otherwise
            // the call does nothing. Example with firstlife 2: slots [A (fallen), B, C] become [B,
            // C, A].
            if(playernumber == 1 && firstkillpoint == 0){
                // Saves the fallen active character before slots 1 and 2 are shifted down over it.
                int caranumber = firstcharanumber[0];
                int maxhp = firstmaxhp[0];
                int maxmp = firstmaxmp[0];
                int hp = firsthp[0];
                int mp = firstmp[0];
                int atk = firstatk[0];
                int mpw = firstmpw[0];
                int def = firstdef[0];
                int bsp = firstbsp[0];
                int job = firstjob[0];
                string charaname = firstcharaname[0];
                
                // Windows 0 and 1 are redrawn at this point. Window 2 is not touched by the
                // rotation.
                firstcharanumber[0] = firstcharanumber[1];
                firstmaxhp[0] = firstmaxhp[1];
                firstmaxmp[0] = firstmaxmp[1];
                firsthp[0] = firsthp[1];
                firstmp[0] = firstmp[1];
                firstatk[0] = firstatk[1];
                firstmpw[0] = firstmpw[1];
                firstdef[0] = firstdef[1];
                firstbsp[0] = firstbsp[1];
                firstjob[0] = firstjob[1];
                firstcharaname[0] = firstcharaname[1];
                firstcharacterwindows[0].GetComponent<Image>().sprite = this.characterspritereturner.returnsprite(firstcharanumber[0]);
                firstcharacterwindows[0].GetComponent<Image>().SetNativeSize();
                firstcharacterwindows[0].transform.localPosition = this.characterspritereturner.returnspritepos(firstcharanumber[0], true);

                firstcharanumber[1] = firstcharanumber[2];
                firstmaxhp[1] = firstmaxhp[2];
                firstmaxmp[1] = firstmaxmp[2];
                firsthp[1] = firsthp[2];
                firstmp[1] = firstmp[2];
                firstatk[1] = firstatk[2];
                firstmpw[1] = firstmpw[2];
                firstdef[1] = firstdef[2];
                firstbsp[1] = firstbsp[2];
                firstjob[1] = firstjob[2];
                firstcharaname[1] = firstcharaname[2];
                firstcharacterwindows[1].GetComponent<Image>().sprite = this.characterspritereturner.returnsprite(firstcharanumber[1]);
                firstcharacterwindows[1].GetComponent<Image>().SetNativeSize();
                firstcharacterwindows[1].transform.localPosition = this.characterspritereturner.returnspritepos(firstcharanumber[1], false);


                // The fallen character goes to slot 2 when firstlife is 2. When firstlife is 1 it
                // goes to slot 1, overwriting the copy of slot 2 made just above. For any other
                // value the saved stats are not written back.
                if(firstlife == 2){
                    firstcharanumber[2] = caranumber;
                    firstmaxhp[2] = maxhp;
                    firstmaxmp[2] = maxmp;
                    firsthp[2] = hp;
                    firstmp[2] = mp;
                    firstatk[2] = atk;
                    firstmpw[2] = mpw;
                    firstdef[2] = def;
                    firstbsp[2] = bsp;
                    firstjob[2] = job;
                    firstcharaname[2] = charaname;
                }
                if(firstlife == 1){
                    firstcharanumber[1] = caranumber;
                    firstmaxhp[1] = maxhp;
                    firstmaxmp[1] = maxmp;
                    firsthp[1] = hp;
                    firstmp[1] = mp;
                    firstatk[1] = atk;
                    firstmpw[1] = mpw;
                    firstdef[1] = def;
                    firstbsp[1] = bsp;
                    firstjob[1] = job;
                    firstcharaname[1] = charaname;
                }

                // Shifts skill entries down by one character, copying indices 3 to 8 into 0 to 5,
                // so the arrays need at least nine entries. Unlike the stats, the fallen
                // character's skills are not moved to the back, and entries 6 to 8 keep their old
                // values.
                for(int i = 0;i < 6;i++){
                    firstneedmp[i] = firstneedmp[i+3];
                    firstattackname[i] = firstattackname[i+3];
                    firstmagicname[i] = firstmagicname[i+3];
                }
                firsteffecthp = firsthp[0];
                firsteffectmp = firstmp[0];
                firsthpdelaytime = 1000;
                firstmpdelaytime = 1000;
                // Spawns the new active character without a Destroy call here.
                spawncharacter(playernumber, firstcharanumber[0]);
                DOTween.To(()=> killedbareffect[0], n => killedbareffect[0] = n, 0, 1).SetEase(Ease.InSine);
                // With two lives left, sub status bar 0 is snapped back to its place, and DOKill
                // stops the slide started in prechangetrigger. That way the tween cannot move the
                // bar off the position set here.
                if(firstlife == 2){
                    firstsubstatusbars[0].transform.localPosition = new Vector3(-381.7f, 329.7f, 0);
                    firstsubstatusbars[0].transform.DOKill();
                }
                // Bar 1 is parked at y 1000 and its slide is stopped the same way.
                firstsubstatusbars[1].transform.localPosition = new Vector3(0, 1000, 0);
                firstsubstatusbars[1].transform.DOKill();
                for(int i = 0;i < 3;i++){
                    firstcharatext[i].GetComponent<Text>().text = firstcharaname[i];
                }

                // The local player's intro texts shift by three entries, the same as the skill
                // arrays.
                if(yournumber == 1){
                    for(int i = 0;i < 6;i++){
                        attackintros[i] = attackintros[i+3];
                        magicintros[i] = magicintros[i+3];
                    }
                }

            }else if(playernumber == 2 && secondkillpoint == 0){
                // Second-side mirror of the knockout rotation. It runs only while secondkillpoint
                // is 0, and the fallen character is saved first.
                int caranumber = secondcharanumber[0];
                int maxhp = secondmaxhp[0];
                int maxmp = secondmaxmp[0];
                int hp = secondhp[0];
                int mp = secondmp[0];
                int atk = secondatk[0];
                int mpw = secondmpw[0];
                int def = seconddef[0];
                int bsp = secondbsp[0];
                int job = secondjob[0];
                string charaname = secondcharaname[0];
                
                secondcharanumber[0] = secondcharanumber[1];
                secondmaxhp[0] = secondmaxhp[1];
                secondmaxmp[0] = secondmaxmp[1];
                secondhp[0] = secondhp[1];
                secondmp[0] = secondmp[1];
                secondatk[0] = secondatk[1];
                secondmpw[0] = secondmpw[1];
                seconddef[0] = seconddef[1];
                secondbsp[0] = secondbsp[1];
                secondjob[0] = secondjob[1];
                secondcharaname[0] = secondcharaname[1];
                secondcharacterwindows[0].GetComponent<Image>().sprite = this.characterspritereturner.returnsprite(secondcharanumber[0]);
                secondcharacterwindows[0].GetComponent<Image>().SetNativeSize();
                secondcharacterwindows[0].transform.localPosition = this.characterspritereturner.returnspritepos(secondcharanumber[0], true);
                
                secondcharanumber[1] = secondcharanumber[2];
                secondmaxhp[1] = secondmaxhp[2];
                secondmaxmp[1] = secondmaxmp[2];
                secondhp[1] = secondhp[2];
                secondmp[1] = secondmp[2];
                secondatk[1] = secondatk[2];
                secondmpw[1] = secondmpw[2];
                seconddef[1] = seconddef[2];
                secondbsp[1] = secondbsp[2];
                secondjob[1] = secondjob[2];
                secondcharaname[1] = secondcharaname[2];
                secondcharacterwindows[1].GetComponent<Image>().sprite = this.characterspritereturner.returnsprite(secondcharanumber[1]);
                secondcharacterwindows[1].GetComponent<Image>().SetNativeSize();
                secondcharacterwindows[1].transform.localPosition = this.characterspritereturner.returnspritepos(secondcharanumber[1], false);


                // Same placement rule as the first side, based on secondlife: 2 puts the fallen
                // character in slot 2, 1 puts it in slot 1, and any other value drops it.
                if(secondlife == 2){
                    secondcharanumber[2] = caranumber;
                    secondmaxhp[2] = maxhp;
                    secondmaxmp[2] = maxmp;
                    secondhp[2] = hp;
                    secondmp[2] = mp;
                    secondatk[2] = atk;
                    secondmpw[2] = mpw;
                    seconddef[2] = def;
                    secondbsp[2] = bsp;
                    secondjob[2] = job;
                    secondcharaname[2] = charaname;
                }
                if(secondlife == 1){
                    secondcharanumber[1] = caranumber;
                    secondmaxhp[1] = maxhp;
                    secondmaxmp[1] = maxmp;
                    secondhp[1] = hp;
                    secondmp[1] = mp;
                    secondatk[1] = atk;
                    secondmpw[1] = mpw;
                    seconddef[1] = def;
                    secondbsp[1] = bsp;
                    secondjob[1] = job;
                    secondcharaname[1] = charaname;
                }

                // The same shift by three skill entries. The fallen character's skills are
                // discarded, and indices 6 to 8 keep their old values.
                for(int i = 0;i < 6;i++){
                    secondneedmp[i] = secondneedmp[i+3];
                    secondattackname[i] = secondattackname[i+3];
                    secondmagicname[i] = secondmagicname[i+3];
                }
                secondeffecthp = secondhp[0];
                secondeffectmp = secondmp[0];
                secondhpdelaytime = 1000;
                secondmpdelaytime = 1000;
                spawncharacter(playernumber, secondcharanumber[0]);
                DOTween.To(()=> killedbareffect[1], n => killedbareffect[1] = n, 0, 1).SetEase(Ease.InSine);
                // The second side calls DOKill before setting the position, while the first side
                // sets the position first. Both orders leave the bar where it is placed, because
                // DOKill stops the tween without completing it.
                if(secondlife == 2){
                    secondsubstatusbars[0].transform.DOKill();
                    secondsubstatusbars[0].transform.localPosition = new Vector3(381.7f, 329.7f, 0);
                }
                secondsubstatusbars[1].transform.DOKill();
                secondsubstatusbars[1].transform.localPosition = new Vector3(0, 1000, 0);
                for(int i = 0;i < 3;i++){
                    secondcharatext[i].GetComponent<Text>().text = secondcharaname[i];
                }
                // Only the client whose yournumber is 2 shifts its intro texts.
                if(yournumber == 2){
                    for(int i = 0;i < 6;i++){
                        attackintros[i] = attackintros[i+3];
                        magicintros[i] = magicintros[i+3];
                    }
                }
            }
        }

        
    }
}
