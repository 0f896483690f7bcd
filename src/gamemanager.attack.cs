/*
 * Resolves hits in a two-sided networked battle and sends each outcome to every client. attackcall
 * reads the shared stat fields: the first element of each stat array, up and down modifier slots 0
 * to 9, defence, guard point and suddendeathmulti. From these it works out an integer damage value
 * and reports guard, counter, shield, boost-reset and damage events as Photon RPCs sent to all
 * clients via the server. attackcall writes no hp, shield or guard field itself; it only reads
 * them and leaves changes to the RPC handlers. getstatus repeats the same modifier arithmetic for
 * a single stat, getguard and callguard read and report guard state, and the other small methods
 * forward MP use, boost resets and change triggers as RPCs. gotomenu plays a timed DOTween exit,
 * then disconnects from Photon and loads the menu scene.
 */
using DG.Tweening;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class gamemanager : MonoBehaviourPunCallbacks
{ // attack rate = ex 100%, 150% ...
    #region attackcalls
    /// <summary>
    /// Resolves one hit on side target, where 1 is the first side and 2 the second; the hitting
    /// side is the other one. With originalatk and originaldamage both 0, the hitting side's own
    /// attack is used when attack1magic2 is 1, and its magic power for any other value. A nonzero
    /// originalatk with originaldamage 0 replaces that stat. A nonzero originaldamage is applied as
    /// fixed damage, even when originalatk is also set. attackrate is a percentage, so 150 means
    /// 150%.
    /// </summary>
    public void attackcall(int attackrate, int target, int attack1magic2 = 1, int originalatk = 0, int originaldamage = 0,
        string originaltype = "attack", bool defbreak = false)
    {
        // && binds tighter than ||, so this reads as (target 1 and first side above 0 hp) or
        // (target 2 and second side above 0 hp). A target already at 0 hp, or a target that is
        // neither 1 nor 2, makes the whole call do nothing.
        if (target == 1 && firsthp[0] > 0 || target == 2 && secondhp[0] > 0)
        {
            // When secondlife is 1, the second side must still have hp above zero whichever side
            // is the target; otherwise the hit is dropped without any RPC.
            if (secondlife != 1 || secondhp[0] > 0)
            {
                // Same rule for the first side: with firstlife at 1 and firsthp[0] at 0 or below,
                // nothing is sent.
                if (firstlife != 1 || firsthp[0] > 0)
                {
                    // Both overrides are zero, so damage comes only from the hitting side's own
                    // stat arrays and modifier slots.
                    if (originalatk == 0 && originaldamage == 0)
                    {
                        // Physical path. It returns at its end, so the magic code further down is
                        // reached only when attack1magic2 is not 1.
                        if (attack1magic2 == 1)
                        {
                            // The second side hits and the first side defends; every RPC in this
                            // branch passes place 1, the defender.
                            if (target == 1)
                            {
                                // Both rates are percentages that start at 100, so with every slot
                                // at 0 the stat is used at its base value.
                                int secondatkxyz = 100, firstdefxyz = 100;
                                // Slots apply in order, truncating after every division: x = x *
                                // (100 + up) / 100, then x = x * 100 / (100 - down). Example:
                                // up[0] = 50 with all else 0 turns 100 into 150; adding down[1] =
                                // 20 then gives 150 * 100 / 80 = 187.
                                for (int i = 0; i <= 9; i++)
                                {
                                    secondatkxyz *= 100 + secondatkup[i];
                                    secondatkxyz /= 100;
                                    secondatkxyz *= 100;
                                    secondatkxyz /= (100 - secondatkdown[i]);
                                }
                                // The defender's defence rate uses the same slot formula, here
                                // with the firstdefup and firstdefdown arrays.
                                for (int i = 0; i <= 9; i++)
                                {
                                    firstdefxyz *= 100 + firstdefup[i];
                                    firstdefxyz /= 100;
                                    firstdefxyz *= 100;
                                    firstdefxyz /= (100 - firstdefdown[i]);
                                }
                                // Logs the defence rate before the floor below, so values under 10
                                // can appear in the log.
                                Debug.Log(firstdefxyz);
                                // Floors both rates at 10, so however the slots stack, the stat
                                // used is at least a tenth of its base (integer-truncated).
                                if (secondatkxyz <= 10)
                                {
                                    secondatkxyz = 10;
                                }
                                if (firstdefxyz <= 10)
                                {
                                    firstdefxyz = 10;
                                }
                                // Evaluated left to right in integers. Example: secondatk[0] 200,
                                // both rates 100, attackrate 150, firstdef[0] 100, firstguardpoint
                                // 10, suddendeathmulti 1. That gives 200 * 100 / 100 = 200, * 150
                                // = 30000, divided by 100 * 100 / 50 = 200 to give 150, then * 10
                                // / 10 = 150. A guard point of 6 gives 150 * 6 / 10 = 90.
                                int damage = secondatk[0] * secondatkxyz / 100 * attackrate / (firstdef[0] * firstdefxyz / 50) * firstguardpoint / 10 * suddendeathmulti;
                                // A defence break replaces the result with stat * rate / 100 *
                                // attackrate / 100 * suddendeathmulti, leaving out defence and
                                // guard point; 200 at 150% gives 300. The guard, counter and
                                // shield steps in the else branch are skipped too.
                                if (defbreak)
                                {
                                    damage = secondatk[0] * secondatkxyz / 100 * attackrate / 100 * suddendeathmulti;
                                    photonView.RPC("defbreakeffect", RpcTarget.AllViaServer, 1);
                                }
                                else
                                {
                                    // A guard point of 10 sends nothing here. 6 sends guardactive
                                    // with false and a "guard" calldamage; any other value sends
                                    // true and "boostedguard". Both pass 0 in the damage position.
                                    if (firstguardpoint != 10)
                                    {
                                        if (firstguardpoint == 6)
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, false);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "guard");
                                        }
                                        else
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, true);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "boostedguard");
                                        }
                                    }
                                    // Each nonzero counter slot from 0 to 8 sends its own
                                    // countergo carrying the damage as it stands before shields
                                    // reduce it. A hit of 0 sends none.
                                    for (int i = 0; i < 9; i++)
                                    {
                                        if (firstcounterrate[i] != 0 && damage != 0)
                                        {
                                            photonView.RPC("countergo", RpcTarget.AllViaServer, 1, damage, i);
                                        }
                                    }
                                    // Shield slots 0 to 9 are taken in order. A shield no larger
                                    // than the remaining damage is used up whole; a larger one
                                    // absorbs what is left and damage drops to 0. Example: shields
                                    // 50 and 80 against damage 100: slot 0 absorbs 50, leaving 50;
                                    // slot 1 absorbs 50 and is cut by 50. decreaseshield reaches
                                    // this client later through the server, so every slot is read
                                    // at its value from before this hit.
                                    for (int i = 0; i <= 9; i++)
                                    {
                                        if (firstdamageshield[i] > 0)
                                        {
                                            if (firstdamageshield[i] <= damage)
                                            {
                                                damage -= firstdamageshield[i];
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, firstdamageshield[i], "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, firstdamageshield[i], i);

                                            }
                                            else
                                            {
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, damage, "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, damage, i);
                                                damage = 0;
                                            }
                                        }
                                    }
                                }
                                #region skillcasting
                                // Requests a boost reset for the defender with code 3, the code
                                // getstatus uses for defence. It runs after defence breaks as
                                // well.
                                boostresetcall(1, 3);
                                #endregion skillcasting
                                // Chooses an effect tier from the share of the defender's max hp
                                // taken after shields: below 5% gives 20, below 25% gives 30,
                                // otherwise 40. Example: max hp 1000 and damage 150 give 15, so
                                // the tier is 30. Damage 0 gives 20.
                                int calleffectdamage = 0;
                                if (damage * 100 / firstmaxhp[0] < 5)
                                {
                                    calleffectdamage = 20;
                                }
                                else if (damage * 100 / firstmaxhp[0] < 25)
                                {
                                    calleffectdamage = 30;
                                }
                                else
                                {
                                    calleffectdamage = 40;
                                }
                                // The final amount goes out twice, in this order: calldamage with
                                // the tier and type "attack", then attackhit with the same amount.
                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, calleffectdamage, damage, "attack" /*damagetype*/);
                                photonView.RPC("attackhit", RpcTarget.AllViaServer, 1, damage);
                            }
                            else
                            {
                                // Mirror of the branch above with the sides swapped: the first
                                // side hits, the second defends, and every RPC passes place 2.
                                int firstatkxyz = 100, seconddefxyz = 100;
                                for (int i = 0; i <= 9; i++)
                                {
                                    firstatkxyz *= 100 + firstatkup[i];
                                    firstatkxyz /= 100;
                                    firstatkxyz *= 100;
                                    firstatkxyz /= (100 - firstatkdown[i]);
                                }
                                for (int i = 0; i <= 9; i++)
                                {
                                    seconddefxyz *= 100 + seconddefup[i];
                                    seconddefxyz /= 100;
                                    seconddefxyz *= 100;
                                    seconddefxyz /= (100 - seconddefdown[i]);
                                }
                                Debug.Log(seconddefxyz);
                                // Same floor of 10 on both rates as in the first branch.
                                if (firstatkxyz <= 10) { firstatkxyz = 10; }
                                if (seconddefxyz <= 10) { seconddefxyz = 10; }
                                // Same integer formula, now with the first side's attack against
                                // the second side's defence and guard point.
                                int damage = firstatk[0] * firstatkxyz / 100 * attackrate / (seconddef[0] * seconddefxyz / 50) * secondguardpoint / 10 * suddendeathmulti;
                                // Same defence-break shortcut, reported against place 2.
                                if (defbreak)
                                {
                                    damage = firstatk[0] * firstatkxyz / 100 * attackrate / 100 * suddendeathmulti;
                                    photonView.RPC("defbreakeffect", RpcTarget.AllViaServer, 2);
                                }
                                else
                                {
                                    // Guard reporting for the second side follows the same 10 / 6
                                    // / other split.
                                    if (secondguardpoint != 10)
                                    {
                                        if (secondguardpoint == 6)
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, false);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "guard");
                                        }
                                        else
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, true);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "boostedguard");
                                        }
                                    }
                                    // Counters of the second side see the damage before shields,
                                    // as in the first branch.
                                    for (int i = 0; i < 9; i++)
                                    {
                                        if (secondcounterrate[i] != 0 && damage != 0)
                                        {
                                            photonView.RPC("countergo", RpcTarget.AllViaServer, 2, damage, i);
                                        }
                                    }
                                    // The second side's shields absorb in slot order, exactly as
                                    // traced for the first side.
                                    for (int i = 0; i <= 9; i++)
                                    {
                                        if (seconddamageshield[i] > 0)
                                        {
                                            if (seconddamageshield[i] <= damage)
                                            {
                                                damage -= seconddamageshield[i];
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, seconddamageshield[i], "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, seconddamageshield[i], i);
                                            }
                                            else
                                            {
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, damage, "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, damage, i);
                                                damage = 0;
                                            }
                                        }
                                    }
                                }
                                #region skillcasting
                                // Resets the second side's defence boost (code 3) after its hit.
                                boostresetcall(2, 3);
                                #endregion skillcasting
                                // Tier is measured against secondmaxhp[0], the defender's max hp
                                // in this branch.
                                int calleffectdamage = 0;
                                if (damage * 100 / secondmaxhp[0] < 5)
                                {
                                    calleffectdamage = 20;
                                }
                                else if (damage * 100 / secondmaxhp[0] < 25)
                                {
                                    calleffectdamage = 30;
                                }
                                else
                                {
                                    calleffectdamage = 40;
                                }
                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, calleffectdamage, damage, "attack" /*damagetype*/);
                                photonView.RPC("attackhit", RpcTarget.AllViaServer, 2, damage);
                            }
                            // Ends the physical path so the magic code below runs only for
                            // attack1magic2 other than 1.
                            return;
                        }
                        // Magic path. The steps are the same as the physical one, but the hitting
                        // side's magic power (the mpw arrays) is used, and the type sent is
                        // "magic".
                        if (target == 1)
                        {
                            // Magic power gets its own up and down slots, while the defender still
                            // uses the def slots.
                            int secondmpwxyz = 100, firstdefxyz = 100;
                            for (int i = 0; i <= 9; i++)
                            {
                                secondmpwxyz *= 100 + secondmpwup[i];
                                secondmpwxyz /= 100;
                                secondmpwxyz *= 100;
                                secondmpwxyz /= (100 - secondmpwdown[i]);
                            }
                            for (int i = 0; i <= 9; i++)
                            {
                                firstdefxyz *= 100 + firstdefup[i];
                                firstdefxyz /= 100;
                                firstdefxyz *= 100;
                                firstdefxyz /= (100 - firstdefdown[i]);
                            }
                            Debug.Log(firstdefxyz);
                            if (secondmpwxyz <= 10) { secondmpwxyz = 10; }
                            if (firstdefxyz <= 10) { firstdefxyz = 10; }
                            // Magic damage is divided by the same def arrays as physical damage.
                            // Example: secondmpw[0] 120 at rate 100 and attackrate 200 gives
                            // 24000, divided by 200 when firstdef[0] is 100, so 120.
                            int damage = secondmpw[0] * secondmpwxyz / 100 * attackrate / (firstdef[0] * firstdefxyz / 50) * firstguardpoint / 10 * suddendeathmulti;
                            if (defbreak)
                            {
                                // Defence break on a magic hit: 120 magic power at 200% gives 240,
                                // with no defence or guard.
                                damage = secondmpw[0] * secondmpwxyz / 100 * attackrate / 100 * suddendeathmulti;
                                photonView.RPC("defbreakeffect", RpcTarget.AllViaServer, 1);
                            }
                            else
                            {
                                if (firstguardpoint != 10)
                                {
                                    if (firstguardpoint == 6)
                                    {
                                        photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, false);
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "guard");
                                    }
                                    else
                                    {
                                        photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, true);
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "boostedguard");
                                    }
                                }
                                // Counter slots 0 to 8 each report the pre-shield magic damage.
                                for (int i = 0; i < 9; i++)
                                {
                                    if (firstcounterrate[i] != 0 && damage != 0)
                                    {
                                        photonView.RPC("countergo", RpcTarget.AllViaServer, 1, damage, i);
                                    }
                                }
                                // Shields cut magic damage the same way as physical damage.
                                for (int i = 0; i <= 9; i++)
                                {
                                    if (firstdamageshield[i] > 0)
                                    {
                                        if (firstdamageshield[i] <= damage)
                                        {
                                            damage -= firstdamageshield[i];
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, firstdamageshield[i], "damagecut");
                                            photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, firstdamageshield[i], i);

                                        }
                                        else
                                        {
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, damage, "damagecut");
                                            photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, damage, i);
                                            damage = 0;
                                        }
                                    }
                                }
                            }
                            #region skillcasting
                            // The defence boost reset is requested for magic hits as well.
                            boostresetcall(1, 3);
                            #endregion skillcasting
                            // Same tier thresholds as the physical path: below 5% of max hp, below
                            // 25%, or more.
                            int calleffectdamage = 0;
                            if (damage * 100 / firstmaxhp[0] < 5)
                            {
                                calleffectdamage = 20;
                            }
                            else if (damage * 100 / firstmaxhp[0] < 25)
                            {
                                calleffectdamage = 30;
                            }
                            else
                            {
                                calleffectdamage = 40;
                            }
                            // Only the type string differs from the physical branch; the tier and
                            // amount are worked out the same way.
                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, calleffectdamage, damage, "magic" /*damagetype*/);
                            photonView.RPC("attackhit", RpcTarget.AllViaServer, 1, damage);
                        }
                        else
                        {
                            // Mirror with the first side's magic power against the second side's
                            // defence; RPCs pass place 2.
                            int firstmpwxyz = 100, seconddefxyz = 100;
                            for (int i = 0; i <= 9; i++)
                            {
                                firstmpwxyz *= 100 + firstmpwup[i];
                                firstmpwxyz /= 100;
                                firstmpwxyz *= 100;
                                firstmpwxyz /= (100 - firstmpwdown[i]);
                            }
                            for (int i = 0; i <= 9; i++)
                            {
                                seconddefxyz *= 100 + seconddefup[i];
                                seconddefxyz /= 100;
                                seconddefxyz *= 100;
                                seconddefxyz /= (100 - seconddefdown[i]);
                            }
                            Debug.Log(seconddefxyz);
                            if (firstmpwxyz <= 10) { firstmpwxyz = 10; }
                            if (seconddefxyz <= 10) { seconddefxyz = 10; }
                            // Same formula as above with the first side's mpw and the second
                            // side's def and guard point.
                            int damage = firstmpw[0] * firstmpwxyz / 100 * attackrate / (seconddef[0] * seconddefxyz / 50) * secondguardpoint / 10 * suddendeathmulti;
                            if (defbreak)
                            {
                                damage = firstmpw[0] * firstmpwxyz / 100 * attackrate / 100 * suddendeathmulti;
                                photonView.RPC("defbreakeffect", RpcTarget.AllViaServer, 2);
                            }
                            else
                            {
                                if (secondguardpoint != 10)
                                {
                                    if (secondguardpoint == 6)
                                    {
                                        photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, false);
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "guard");
                                    }
                                    else
                                    {
                                        photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, true);
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "boostedguard");
                                    }
                                }
                                // The second side's counters, against pre-shield damage.
                                for (int i = 0; i < 9; i++)
                                {
                                    if (secondcounterrate[i] != 0 && damage != 0)
                                    {
                                        photonView.RPC("countergo", RpcTarget.AllViaServer, 2, damage, i);
                                    }
                                }
                                // The second side's shields absorb in slot order.
                                for (int i = 0; i <= 9; i++)
                                {
                                    if (seconddamageshield[i] > 0)
                                    {
                                        if (seconddamageshield[i] <= damage)
                                        {
                                            damage -= seconddamageshield[i];
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, seconddamageshield[i], "damagecut");
                                            photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, seconddamageshield[i], i);
                                        }
                                        else
                                        {
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, damage, "damagecut");
                                            photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, damage, i);
                                            damage = 0;
                                        }
                                    }
                                }
                            }
                            #region skillcasting
                            // Resets the second side's defence boost after the magic hit.
                            boostresetcall(2, 3);
                            #endregion
                            int calleffectdamage = 0;
                            if (damage * 100 / secondmaxhp[0] < 5)
                            {
                                calleffectdamage = 20;
                            }
                            else if (damage * 100 / secondmaxhp[0] < 25)
                            {
                                calleffectdamage = 30;
                            }
                            else
                            {
                                calleffectdamage = 40;
                            }
                            // The damage type sent is "magic"; the amount is after shields.
                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, calleffectdamage, damage, "magic" /*damagetype*/);
                            photonView.RPC("attackhit", RpcTarget.AllViaServer, 2, damage);
                        }
                    }
                    else
                    {
                        // originalatk is nonzero here. With originaldamage 0, originalatk stands
                        // in for the hitting side's stat; a nonzero originaldamage falls through
                        // to the fixed-damage code after the return.
                        if (originaldamage == 0)
                        {
                            if (target == 1)
                            {
                                // Only the defender's rate is worked out; originalatk is used as
                                // given, with no up or down slots of the hitting side.
                                int firstdefxyz = 100;
                                for (int i = 0; i <= 9; i++)
                                {
                                    firstdefxyz *= 100 + firstdefup[i];
                                    firstdefxyz /= 100;
                                    firstdefxyz *= 100;
                                    firstdefxyz /= (100 - firstdefdown[i]);
                                }
                                // In this branch the floor comes before the log, so the logged
                                // rate is at least 10.
                                if (firstdefxyz <= 10) { firstdefxyz = 10; }
                                Debug.Log(firstdefxyz);
                                // Example: originalatk 300, attackrate 100, firstdef[0] 150 at
                                // rate 100, guard point 10, multiplier 1. 300 * 100 = 30000, the
                                // divisor is 150 * 100 / 50 = 300, so damage is 100.
                                int damage = originalatk * attackrate / (firstdef[0] * firstdefxyz / 50) * firstguardpoint
                                    / 10 * suddendeathmulti;
                                if (defbreak)
                                {
                                    // Defence break: originalatk * attackrate / 100 *
                                    // suddendeathmulti, so 300 at 120% is 360.
                                    damage = originalatk * attackrate / 100 * suddendeathmulti;
                                    photonView.RPC("defbreakeffect", RpcTarget.AllViaServer, 1);
                                }
                                else
                                {
                                    // Guard is reported exactly as in the stat-based paths.
                                    if (firstguardpoint != 10)
                                    {
                                        if (firstguardpoint == 6)
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, false);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "guard");
                                        }
                                        else
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, true);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "boostedguard");
                                        }
                                    }
                                    // Counters use the damage before shields, computed from
                                    // originalatk.
                                    for (int i = 0; i < 9; i++)
                                    {
                                        if (firstcounterrate[i] != 0 && damage != 0)
                                        {
                                            photonView.RPC("countergo", RpcTarget.AllViaServer, 1, damage, i);
                                        }
                                    }
                                    // Shields absorb in slot order, as traced in the first branch.
                                    for (int i = 0; i <= 9; i++)
                                    {
                                        if (firstdamageshield[i] > 0)
                                        {
                                            if (firstdamageshield[i] <= damage)
                                            {
                                                damage -= firstdamageshield[i];
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, firstdamageshield[i], "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, firstdamageshield[i], i);

                                            }
                                            else
                                            {
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, damage, "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, damage, i);
                                                damage = 0;
                                            }
                                        }
                                    }
                                }
                                #region skillcasting
                                // The defence boost reset is also requested when originalatk is
                                // used.
                                boostresetcall(1, 3);
                                #endregion skillcasting
                                // Tier from the share of firstmaxhp[0] taken after shields.
                                int calleffectdamage = 0;
                                if (damage * 100 / firstmaxhp[0] < 5)
                                {
                                    calleffectdamage = 20;
                                }
                                else if (damage * 100 / firstmaxhp[0] < 25)
                                {
                                    calleffectdamage = 30;
                                }
                                else
                                {
                                    calleffectdamage = 40;
                                }
                                // Sends the caller's originaltype as the damage type instead of
                                // "attack" or "magic"; it defaults to "attack".
                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, calleffectdamage, damage, originaltype /*damagetype*/);
                                photonView.RPC("attackhit", RpcTarget.AllViaServer, 1, damage);
                            }
                            else
                            {
                                // Mirror for the second side as defender; RPCs pass place 2.
                                int seconddefxyz = 100;
                                for (int i = 0; i <= 9; i++)
                                {
                                    seconddefxyz *= 100 + seconddefup[i];
                                    seconddefxyz /= 100;
                                    seconddefxyz *= 100;
                                    seconddefxyz /= (100 - seconddefdown[i]);
                                }
                                Debug.Log(seconddefxyz);
                                if (seconddefxyz <= 10) { seconddefxyz = 10; }
                                // Same originalatk formula, against the second side's defence and
                                // guard point.
                                int damage = originalatk * attackrate / (seconddef[0] * seconddefxyz / 50) * secondguardpoint
                                    / 10 * suddendeathmulti;
                                if (defbreak)
                                {
                                    // Defence-break shortcut for the second side.
                                    damage = originalatk * attackrate / 100 * suddendeathmulti;
                                    photonView.RPC("defbreakeffect", RpcTarget.AllViaServer, 2);
                                }
                                else
                                {
                                    if (secondguardpoint != 10)
                                    {
                                        if (secondguardpoint == 6)
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, false);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "guard");
                                        }
                                        else
                                        {
                                            photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, true);
                                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "boostedguard");
                                        }
                                    }
                                    // The second side's counters see pre-shield damage.
                                    for (int i = 0; i < 9; i++)
                                    {
                                        if (secondcounterrate[i] != 0 && damage != 0)
                                        {
                                            photonView.RPC("countergo", RpcTarget.AllViaServer, 2, damage, i);
                                        }
                                    }
                                    // The second side's shields absorb in slot order.
                                    for (int i = 0; i <= 9; i++)
                                    {
                                        if (seconddamageshield[i] > 0)
                                        {
                                            if (seconddamageshield[i] <= damage)
                                            {
                                                damage -= seconddamageshield[i];
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, seconddamageshield[i], "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, seconddamageshield[i], i);
                                            }
                                            else
                                            {
                                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, damage, "damagecut");
                                                photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, damage, i);
                                                damage = 0;
                                            }
                                        }
                                    }
                                }
                                #region skillcasting
                                // Resets the second side's defence boost.
                                boostresetcall(2, 3);
                                #endregion skillcasting
                                int calleffectdamage = 0;
                                // Tier against secondmaxhp[0].
                                if (damage * 100 / secondmaxhp[0] < 5)
                                {
                                    calleffectdamage = 20;
                                }
                                else if (damage * 100 / secondmaxhp[0] < 25)
                                {
                                    calleffectdamage = 30;
                                }
                                else
                                {
                                    calleffectdamage = 40;
                                }
                                // Reports with originaltype, as in the branch for the first side.
                                photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, calleffectdamage, damage, originaltype /*damagetype*/);
                                photonView.RPC("attackhit", RpcTarget.AllViaServer, 2, damage);
                            }
                            // Ends the originalatk path so the fixed-damage code below runs only
                            // for a nonzero originaldamage.
                            return;
                        }
                        // Fixed damage is scaled only by suddendeathmulti; defence, guard point,
                        // attackrate, defence break and the boost reset are not applied. Example:
                        // originaldamage 80 with suddendeathmulti 2 becomes 160 before counters
                        // and shields.
                        if (target == 1) { originaldamage *= suddendeathmulti;
                            // Counter slots 0 to 8 each receive the scaled fixed damage, before
                            // shields.
                            for (int i = 0; i < 9; i++)
                            {
                                if (firstcounterrate[i] != 0 && originaldamage != 0)
                                {
                                    photonView.RPC("countergo", RpcTarget.AllViaServer, 1, originaldamage, i);
                                }
                            }
                            // Shields absorb the fixed damage slot by slot, reducing
                            // originaldamage itself.
                            for (int i = 0; i <= 9; i++)
                            {
                                if (firstdamageshield[i] > 0)
                                {
                                    if (firstdamageshield[i] <= originaldamage)
                                    {
                                        originaldamage -= firstdamageshield[i];
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, firstdamageshield[i], "damagecut");
                                        photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, firstdamageshield[i], i);
                                    }
                                    else
                                    {
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 30, originaldamage, "damagecut");
                                        photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 1, originaldamage, i);
                                        originaldamage = 0;
                                    }
                                }
                            }
                            // Tier from the share of the first side's max hp left after shields;
                            // 160 out of 1000 is 16%, so 30.
                            int calleffectdamage = 0;
                            if (originaldamage * 100 / firstmaxhp[0] < 5)
                            {
                                calleffectdamage = 20;
                            }
                            else if (originaldamage * 100 / firstmaxhp[0] < 25)
                            {
                                calleffectdamage = 30;
                            }
                            else
                            {
                                calleffectdamage = 40;
                            }
                            // Sends originaltype and the amount left after shields.
                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, calleffectdamage, originaldamage, originaltype /*damagetype*/);
                            photonView.RPC("attackhit", RpcTarget.AllViaServer, 1, originaldamage);
                        }
                        else
                        {
                            // Mirror for the second side: scale by suddendeathmulti, then counters
                            // and shields on the second side's slots.
                            originaldamage *= suddendeathmulti;
                            for (int i = 0; i < 9; i++)
                            {
                                if (secondcounterrate[i] != 0 && originaldamage != 0)
                                {
                                    photonView.RPC("countergo", RpcTarget.AllViaServer, 2, originaldamage, i);
                                }
                            }
                            // The second side's shields cut the fixed damage in slot order.
                            for (int i = 0; i <= 9; i++)
                            {
                                if (seconddamageshield[i] > 0)
                                {
                                    if (seconddamageshield[i] <= originaldamage)
                                    {
                                        originaldamage -= seconddamageshield[i];
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, seconddamageshield[i], "damagecut");
                                        photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, seconddamageshield[i], i);
                                    }
                                    else
                                    {
                                        photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 30, originaldamage, "damagecut");
                                        photonView.RPC("decreaseshield", RpcTarget.AllViaServer, 2, originaldamage, i);
                                        originaldamage = 0;
                                    }
                                }
                            }
                            // Tier against secondmaxhp[0].
                            int calleffectdamage = 0;
                            if (originaldamage * 100 / secondmaxhp[0] < 5)
                            {
                                calleffectdamage = 20;
                            }
                            else if (originaldamage * 100 / secondmaxhp[0] < 25)
                            {
                                calleffectdamage = 30;
                            }
                            else
                            {
                                calleffectdamage = 40;
                            }
                            // Final report for fixed damage on the second side.
                            photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, calleffectdamage, originaldamage, originaltype /*damagetype*/);
                            photonView.RPC("attackhit", RpcTarget.AllViaServer, 2, originaldamage);
                        }
                    }
                }
            }
        }
    }
    #endregion attackcalls
    /// <summary>
    /// Returns one side's current stat after its up/down slots: 1 for attack, 2 for magic power, 3
    /// for defence and 4 for bsp. Any other code returns 0. Example: attack 200 with a rate of 150 gives 300.
    /// </summary>
    public int getstatus(int atk1mpw2def3, int target) //atk 1 def 3 magic 2 boost 4
    {
        // Stays 0 when no branch below matches.
        int statvalue = 0;
        // target 1 reads the first side's fields; any other value reads the second side's.
        if (target == 1) // first getvalue
        {
            if (atk1mpw2def3 == 1)
            {
                // Same slot formula and floor as attackcall. Example with the floor: if the slots
                // bring the rate down to 8, it becomes 10, and attack 200 returns 200 * 10 / 100 =
                // 20.
                int firstatkxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    firstatkxyz *= 100 + firstatkup[i];
                    firstatkxyz /= 100;
                    firstatkxyz *= 100;
                    firstatkxyz /= (100 - firstatkdown[i]);
                }
                if (firstatkxyz <= 10) { firstatkxyz = 10; }
                statvalue = firstatk[0] * firstatkxyz / 100;
            }
            else if (atk1mpw2def3 == 2)
            {
                // Magic power uses the firstmpw base with its own up and down slots.
                int firstmpwxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    firstmpwxyz *= 100 + firstmpwup[i];
                    firstmpwxyz /= 100;
                    firstmpwxyz *= 100;
                    firstmpwxyz /= (100 - firstmpwdown[i]);
                }
                if (firstmpwxyz <= 10) { firstmpwxyz = 10; }
                statvalue = firstmpw[0] * firstmpwxyz / 100;
            }
            else if (atk1mpw2def3 == 3)
            {
                // Defence value here is base * rate / 100, not the / 50 divisor used inside
                // attackcall.
                int firstdefxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    firstdefxyz *= 100 + firstdefup[i];
                    firstdefxyz /= 100;
                    firstdefxyz *= 100;
                    firstdefxyz /= (100 - firstdefdown[i]);
                }
                if (firstdefxyz <= 10) { firstdefxyz = 10; }
                statvalue = firstdef[0] * firstdefxyz / 100;
            }
            else if (atk1mpw2def3 == 4)
            {
                // Code 4 reads the bsp arrays with the same formula.
                int firstbspxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    firstbspxyz *= 100 + firstbspup[i];
                    firstbspxyz /= 100;
                    firstbspxyz *= 100;
                    firstbspxyz /= (100 - firstbspdown[i]);
                }
                if (firstbspxyz <= 10) { firstbspxyz = 10; }
                statvalue = firstbsp[0] * firstbspxyz/ 100;

            }
        }
        else
        {
            // Second side, same four codes and the same arithmetic.
            if (atk1mpw2def3 == 1)
            {
                int secondatkxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    secondatkxyz *= 100 + secondatkup[i];
                    secondatkxyz /= 100;
                    secondatkxyz *= 100;
                    secondatkxyz /= (100 - secondatkdown[i]);
                }
                if (secondatkxyz <= 10) { secondatkxyz = 10; }
                statvalue = secondatk[0] * secondatkxyz / 100;
            }
            else if (atk1mpw2def3 == 2)
            {
                int secondmpwxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    secondmpwxyz *= 100 + secondmpwup[i];
                    secondmpwxyz /= 100;
                    secondmpwxyz *= 100;
                    secondmpwxyz /= (100 - secondmpwdown[i]);
                }
                if (secondmpwxyz <= 10) { secondmpwxyz = 10; }
                statvalue = secondmpw[0] * secondmpwxyz / 100;
            }
            else if (atk1mpw2def3 == 3)
            {
                int seconddefxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    seconddefxyz *= 100 + seconddefup[i];
                    seconddefxyz /= 100;
                    seconddefxyz *= 100;
                    seconddefxyz /= (100 - seconddefdown[i]);
                }
                if (seconddefxyz <= 10) { seconddefxyz = 10; }
                statvalue = seconddef[0] * seconddefxyz / 100;
            }
            else if (atk1mpw2def3 == 4)
            {
                int secondbspxyz = 100;
                for (int i = 0; i <= 9; i++)
                {
                    secondbspxyz *= 100 + secondbspup[i];
                    secondbspxyz /= 100;
                    secondbspxyz *= 100;
                    secondbspxyz /= (100 - secondbspdown[i]);
                }
                // Floor of 10 on the rate, as in every other branch.
                if (secondbspxyz <= 10) { secondbspxyz = 10; }
                statvalue = secondbsp[0] * secondbspxyz / 100;
            }
        }
        return statvalue;
    }
    /// <summary>
    /// Returns the raw guard point, the same tenths factor attackcall multiplies damage by: 10
    /// leaves damage unchanged and 6 gives 60%. Any place other than 1 reads the second side.
    /// </summary>
    public int getguard(int place)
    {
        int guarded = 0;
        if (place == 1)
        {
            guarded = firstguardpoint;
        }
        else
        {
            guarded = secondguardpoint;
        }
        return guarded;
    }
    /// <summary>
    /// Sends the same guard RPC pair that attackcall sends, with no damage step. Place 1 is the
    /// first side; any other value is the second.
    /// </summary>
    public void callguard(int place)
    {
        if (place == 1)
        {
            if (firstguardpoint != 10)
            {
                if (firstguardpoint == 6)
                {
                    photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, false);
                    photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "guard");
                }
                else
                {
                    photonView.RPC("guardactive", RpcTarget.AllViaServer, 1, true);
                    photonView.RPC("calldamage", RpcTarget.AllViaServer, 1, 25, 0, "boostedguard");
                }
            }
        }
        else
        {
            if (secondguardpoint != 10)
            {
                if (secondguardpoint == 6)
                {
                    photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, false);
                    photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "guard");
                }
                else
                {
                    photonView.RPC("guardactive", RpcTarget.AllViaServer, 2, true);
                    photonView.RPC("calldamage", RpcTarget.AllViaServer, 2, 25, 0, "boostedguard");
                }
            }
        }
    }
    /// <summary>
    /// Forwards an MP use of amount use. Target 1 is sent as place 1 and every other value as 2, so
    /// the handler only ever receives 1 or 2.
    /// </summary>
    public void callmp(int use, int target) //target, rate
    {
        if (target == 1)
        {
            photonView.RPC("mpuse", RpcTarget.AllViaServer, 1, use);
        }
        else
        {
            photonView.RPC("mpuse", RpcTarget.AllViaServer, 2, use);
        }
    }
    /// <summary>
    /// Passes place and the stat code through unchanged; attackcall calls it with code 3 for the
    /// defender.
    /// </summary>
    public void boostresetcall(int place, int atk1mpw2def3)
    {
        photonView.RPC("boostreset", RpcTarget.AllViaServer, place, atk1mpw2def3);
    }
    /// <summary>
    /// Runs prechangetrigger on all clients via the server with the arguments unchanged; killed
    /// defaults to false.
    /// </summary>
    public void prechangefromoutside(int playernumber, int changenumber, bool killed = false)
    {
        photonView.RPC("prechangetrigger", RpcTarget.AllViaServer, playernumber, changenumber, killed);
    }
    /// <summary>
    /// Same forwarding for changetrigger; like the call above, it goes through the server to every
    /// client, including this one.
    /// </summary>
    public void changefromoutside(int playernumber, int changenumber, bool killed = false)
    {
        photonView.RPC("changetrigger", RpcTarget.AllViaServer, playernumber, changenumber, killed);
    }
    /// <summary>
    /// Timed exit to the menu scene. It runs only while cangonext is true.
    /// </summary>
    public void gotomenu()
    {
        if (cangonext)
        {
            bgmcontroller.DOFade(0, 0.5f);
            secontroller.PlayOneShot(scenemovese);
            // Cleared at once so that further calls during the one-second sequence start nothing;
            // this method never sets it back.
            cangonext = false;
            // Spreads eight bmwaku items over 0.8 s with OutExpo. Indices 0 to 3 move to y 49, 62,
            // 75 and 88, and indices 4 to 7 to y -49, -62, -75 and -88.
            for (int i = 0; i < 8; i++)
            {
                if (i <= 3)
                {
                    bmwaku[i].transform.DOLocalMove(new Vector3(0f, 49 + i * 13, 0), 0.8f).SetEase(Ease.OutExpo);
                }
                else
                {
                    bmwaku[i].transform.DOLocalMove(new Vector3(0f, -49 - (i - 4) * 13, 0), 0.8f).SetEase(Ease.OutExpo);
                }
            }
            // Resizes gameback to 400 by 85 over 0.1 s; the next step is timed to start as this
            // ends.
            gameback.GetComponent<RectTransform>().DOSizeDelta(new Vector2(400, 85), 0.1f);
            // At 0.1 s, tweens the plain field bereadyspacing to 0 through a getter and setter
            // over 0.25 s, and slides readyforthenext at the same time.
            DOVirtual.DelayedCall(0.1f, () =>
            {
                DOTween.To(() => bereadyspacing, n => { bereadyspacing = n; }, 0, 0.25f);
                readyforthenext.transform.DOLocalMoveX(127.8f, 0.25f);
            });
            // Starts at 0.35 s, as the previous 0.25 s tweens end, and runs until 0.85 s.
            DOVirtual.DelayedCall(0.35f, () =>
            {
                DOTween.To(() => gamespacing, n => { gamespacing = n; }, 0, 0.5f);
                gametext.transform.DOLocalMoveX(124.1f, 0.5f);
            });
            // At 1 s every tween above has finished. The client leaves Photon first and then loads
            // menuscene.
            DOVirtual.DelayedCall(1f, () =>
            {
                PhotonNetwork.Disconnect();
                SceneManager.LoadScene("menuscene");
            });
        }
    }
}
