/*
 * Applies one status change to one of two sides of a battle. It runs as a Photon RPC, so each
 * client that receives the call applies it to its own copy of the state. A type code selects the
 * status, and a side number picks which set of parallel first... or second... arrays is written.
 * Buffs, debuffs and most conditions live in ten-slot arrays for each side: a slot already holding
 * the same skill name is refreshed, and otherwise the first free slot is claimed. Claiming a slot
 * also reserves an unused index into that side's icon list and shows that icon. Heals and boost
 * gains change the side's values directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using Cinemachine;

public partial class gamemanager : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// The parameters, as the body uses them. particlepos places the generic status particle. place
    /// picks side 1 or side 2. rate is the amount, and its sign chooses between the up and down
    /// families for atk, mpw, def and bsp. The type code selects a case of the switch. time goes
    /// into the slot's time array, and for mahi it is scaled first. skillname is the key for
    /// refreshes. span is stored only by the yakedo case.
    /// </summary>
    [PunRPC]    //RPC属性
    public void statuschange(Vector3 particlepos, int place, int rate, int atk1mpw2def3yakedo11counter12shield13, int time, string skillname, int span = 0,int suddendeathmulti=1)
    {
        // The generic particle is created before the type code is examined. It is therefore
        // spawned on every call, including calls whose code has no case and calls where every slot
        // is taken. Nothing in this method destroys it.
        GameObject particle = Instantiate(statusparticle);
        particle.transform.position = particlepos;
        // ParticleSystem.main returns a MainModule struct that writes through to its particle
        // system. Setting startColor on this local variable in the cases below therefore recolours
        // the particle just spawned.
        var particlemain = particle.GetComponent<ParticleSystem>().main;
        
        // Becomes 1 once a slot already carrying this skillname has been refreshed, and the
        // free-slot pass runs only while it is still 0. It starts at 0 on every call. The yakedo
        // and damage shield cases never set it, so those cases always claim a new slot.
        int atkupset = 0;
        // guardpoint is a factor in tenths. Debuff rates, yakedo rates and mahi times are
        // multiplied by it and then divided by 10, so a value of 10 leaves them unchanged and 5
        // halves them. The starting value of 10 is always replaced by the if/else below.
        int guardpoint = 10;
        if (place==1)
        {
            // Side 1 reads its own guard value.
            guardpoint = firstguardpoint;
        }
        else
        {
            // Any place other than 1 reads secondguardpoint, including values outside 1 and 2. The
            // slot-based cases below act only on place 1 or 2, so such a value changes nothing
            // there.
            guardpoint = secondguardpoint;
        }


        // Dispatches on the type code. Cases 1, 2, 3 and 6 write atk, mpw, def and bsp slots.
        // Cases 4 and 5 restore hp and mp, 7 adds boost, 8 is coolboost, 11 yakedo, 12 counter, 13
        // damage shield and 14 mahi. A code with no case, such as 9 or 10, changes no state: only
        // the particle from the top and the flip at the end take effect.
        switch (atk1mpw2def3yakedo11counter12shield13)
        {
            case 1:
                // An opaque red start colour marks atk changes. It is set whether the rate is
                // positive or negative.
                particlemain.startColor = new Color(1f, 0.05f, 0f, 1f);
                // A rate of exactly 0 counts as positive, so it goes into the atkup slots rather
                // than the atkdown ones.
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        // First pass: look through all ten side-1 atkup slots for one that already
                        // carries this skillname. Recasting the same skill then overwrites that
                        // slot instead of filling a second one.
                        for (int i = 0; i <= 9; i++)
                        {
                            // Only the name is compared, never the time. A slot whose time has
                            // already gone negative but still holds this name is refilled here,
                            // and on that path no icon index is searched and firsteffectcount is
                            // not raised. C# string == compares by value.
                            if (skillname == firstatkupname[i])
                            {
                                firstatkup[i] = rate;
                                firstatkuptime[i] = time;
                                firstatkupname[i] = skillname;
                                // Setting i to 10 ends the loop once this iteration finishes,
                                // because the next i <= 9 test fails. The statements below it in
                                // this block still run. The same idiom is used in every slot loop
                                // of the method.
                                i = 10;
                                atkupset = 1;
                                secontroller.PlayOneShot(statusupse);
                                // calldamage receives the side, 30, the new rate and a label. The
                                // refreshed rate replaces the old one rather than adding to it: a
                                // slot holding 20 that is recast with 15 ends at 15.
                                calldamage(1, 30, rate, "atk上昇");
                            }
                        }
                        // Second pass, reached only when no slot carried this skillname: the first
                        // free slot is claimed. If all ten atkup times are 0 or more, nothing is
                        // stored, no sound plays and no icon appears, though the particle from the
                        // top still exists.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // A slot is free only when its time is below zero. A time of
                                // exactly 0 still counts as taken.
                                if (firstatkuptime[i] < 0)
                                {
                                    firstatkup[i] = rate;
                                    firstatkuptime[i] = time;
                                    firstatkupname[i] = skillname;
                                    calldamage(1, 30, rate, "atk上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    // Raised only when a new slot is claimed, never on a refresh.
                                    // This method never lowers it.
                                    firsteffectcount++;
                                    // Search 0 to 99 for the lowest icon index that no side-1
                                    // status slot holds. All thirteen ...obj arrays of this side
                                    // are checked, across every family, so a newly chosen index is
                                    // not one that any other side-1 slot points at.
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            // For each k, judge gains one only if j differs from
                                            // the k-th entry of all thirteen arrays, so judge
                                            // reaches 10 exactly when j appears at no index of any
                                            // of them. Example: with firstatkupobj[0] = 0,
                                            // firstdefupobj[3] = 1, and no other entry holding 0,
                                            // 1 or 2, j = 0 and j = 1 each score 9, while j = 2
                                            // scores 10 and is chosen.
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        // A score of 10 means j passed every k, so j becomes this
                                        // slot's icon index and the search stops. If no index up
                                        // to 99 passes, the slot's icon index keeps whatever value
                                        // it already had.
                                        if (judge == 10)
                                        {
                                            firstatkupobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The chosen entry of firsteffects is switched on and given
                                    // the sprite at effects[0]. The sprite index is the only thing
                                    // that tells the families apart on screen. The object needs an
                                    // Image component for the second call to work.
                                    firsteffects[firstatkupobj[i]].SetActive(true);
                                    firsteffects[firstatkupobj[i]].GetComponent<Image>().sprite = effects[0];

                                    // Ends the free-slot pass, so each call claims at most one
                                    // slot.
                                    i = 10;

                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        // Side 2 mirrors side 1. It uses the second... arrays and secondeffects
                        // and passes 2 to calldamage, and it keeps the same refresh-or-claim
                        // rules.
                        for (int i = 0; i <= 9; i++)
                        {
                            // Same name-only match as on side 1. An expired slot still holding
                            // this name is reused without claiming a new icon.
                            if (skillname == secondatkupname[i])
                            {
                                secondatkup[i] = rate;
                                secondatkuptime[i] = time;
                                secondatkupname[i] = skillname;
                                calldamage(2, 30, rate, "atk上昇");
                                secontroller.PlayOneShot(statusupse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        // Runs only if the refresh pass found no slot with this name.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // A negative time marks a free side-2 slot, exactly as on side 1.
                                if (secondatkuptime[i] < 0)
                                {
                                    secondatkup[i] = rate;
                                    secondatkuptime[i] = time;
                                    secondatkupname[i] = skillname;
                                    calldamage(2, 30, rate, "atk上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    secondeffectcount++;
                                    // Same icon search over side 2's thirteen ...obj arrays. The
                                    // two sides keep separate index spaces, so index 4 can be in
                                    // use on both sides at once.
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        // The first index that no side-2 slot holds is recorded
                                        // for this atkup slot.
                                        if (judge == 10)
                                        {
                                            secondatkupobj[i] = j;
                                            break;
                                        }
                                    }
                                    // Shows the claimed secondeffects entry with the atkup sprite
                                    // effects[0].
                                    secondeffects[secondatkupobj[i]].SetActive(true);
                                    secondeffects[secondatkupobj[i]].GetComponent<Image>().sprite = effects[0];

                                    i = 10;
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Debuffs are scaled by the target's guardpoint before being stored, and
                    // integer division truncates toward zero. Rate -30 with guardpoint 5 gives
                    // -150 / 10 = -15. Rate -3 with guardpoint 3 gives -9 / 10 = 0; in that case
                    // an atkdown of 0 is stored and the particle is not flipped at the end.
                    rate = (rate * guardpoint / 10);
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Debuffs use their own name and time arrays, so the same skillname
                            // can occupy one atkup slot and one atkdown slot at the same time.
                            if (skillname == firstatkdownname[i])
                            {
                                // The stored value stays negative and replaces any earlier atkdown
                                // from this skill.
                                firstatkdown[i] = rate;
                                firstatkdowntime[i] = time;
                                firstatkdownname[i] = skillname;
                                calldamage(1, 30, rate, "atk低下");
                                secontroller.PlayOneShot(statusdownse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        // The free-slot pass for atkdown runs only when no atkdown slot already
                        // had this name.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // An atkdown slot is free only while its time is negative.
                                if (firstatkdowntime[i] < 0)
                                {
                                    firstatkdown[i] = rate;
                                    firstatkdowntime[i] = time;
                                    firstatkdownname[i] = skillname;
                                    calldamage(1, 30, rate, "atk低下");
                                    secontroller.PlayOneShot(statusdownse);

                                    // Counts each side-1 slot claimed here, whatever its family.
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstatkdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[1] marks an atkdown icon.
                                    firsteffects[firstatkdownobj[i]].SetActive(true);
                                    firsteffects[firstatkdownobj[i]].GetComponent<Image>().sprite = effects[1];

                                    i = 10;
                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        // Side 2 atkdown uses the same refresh-first rule, with the rate already
                        // scaled by secondguardpoint.
                        for (int i = 0; i <= 9; i++)
                        {
                            if (skillname == secondatkdownname[i])
                            {
                                secondatkdown[i] = rate;
                                secondatkdowntime[i] = time;
                                secondatkdownname[i] = skillname;
                                calldamage(2, 30, rate, "atk低下");
                                secontroller.PlayOneShot(statusdownse);
                                i = 10;
                                atkupset = 1;
                            }
                        }
                        // Claims a free side-2 atkdown slot when no slot matched by name.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                if (secondatkdowntime[i] < 0)
                                {
                                    secondatkdown[i] = rate;
                                    secondatkdowntime[i] = time;
                                    secondatkdownname[i] = skillname;
                                    calldamage(2, 30, rate, "atk低下");
                                    secontroller.PlayOneShot(statusdownse);

                                    // secondeffectcount rises only on a new claim, matching
                                    // firsteffectcount on side 1.
                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondatkdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The atkdown sprite effects[1] is applied to the newly
                                    // reserved side-2 icon.
                                    secondeffects[secondatkdownobj[i]].SetActive(true);
                                    secondeffects[secondatkdownobj[i]].GetComponent<Image>().sprite = effects[1];
                                    i = 10;
                                }
                            }
                        }
                    }
                }
                break;

            case 2:
                // Case 2 runs the same refresh-or-claim scheme on the mpw arrays, with a magenta
                // particle and sprites 2 and 3. The mpw slots do more than drive the icons: the hp
                // and mp heals and the yakedo case below multiply their strength by every mpwup
                // and mpwdown value.
                particlemain.startColor = new Color(0.8773585f, 0f, 0.8063734f, 1f);
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Match by skillname only, as in the atk case.
                            if (skillname == firstmpwupname[i])
                            {
                                // Stored as a percent bonus. The heal code later uses 100 + this
                                // value, so 25 makes the slot contribute a factor of 1.25.
                                firstmpwup[i] = rate;
                                firstmpwuptime[i] = time;
                                firstmpwupname[i] = skillname;
                                calldamage(1, 30, rate, "mpw上昇");
                                secontroller.PlayOneShot(statusupse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        // Only reached when no mpwup slot carried this name.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // The first mpwup slot with a negative time is claimed.
                                if (firstmpwuptime[i] < 0)
                                {
                                    firstmpwup[i] = rate;
                                    firstmpwuptime[i] = time;
                                    firstmpwupname[i] = skillname;
                                    calldamage(1, 30, rate, "mpw上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstmpwupobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[2] marks an mpwup icon on the claimed firsteffects
                                    // entry.
                                    firsteffects[firstmpwupobj[i]].SetActive(true);
                                    firsteffects[firstmpwupobj[i]].GetComponent<Image>().sprite = effects[2];

                                    i = 10;

                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        // Side 2 mpwup uses the same lookup over secondmpwupname.
                        for (int i = 0; i <= 9; i++)
                        {
                            if (skillname == secondmpwupname[i])
                            {
                                secondmpwup[i] = rate;
                                secondmpwuptime[i] = time;
                                secondmpwupname[i] = skillname;
                                calldamage(2, 30, rate, "mpw上昇");
                                secontroller.PlayOneShot(statusupse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Free side-2 mpwup slots are the ones whose time is negative.
                                if (secondmpwuptime[i] < 0)
                                {
                                    secondmpwup[i] = rate;
                                    secondmpwuptime[i] = time;
                                    secondmpwupname[i] = skillname;
                                    calldamage(2, 30, rate, "mpw上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    secondeffectcount++;
                                    // Reserves the lowest icon index that no side-2 slot holds.
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondmpwupobj[i] = j;
                                            break;
                                        }
                                    }
                                    // Shows the side-2 icon with the mpwup sprite.
                                    secondeffects[secondmpwupobj[i]].SetActive(true);
                                    secondeffects[secondmpwupobj[i]].GetComponent<Image>().sprite = effects[2];
                                    i = 10;
                                }
                            }
                        }

                    }

                }
                else
                {
                    // Same guard scaling as atk debuffs. Rate -40 with guardpoint 15 gives -600 /
                    // 10 = -60, so a guard value above 10 strengthens a debuff instead of
                    // softening it.
                    rate = (rate * guardpoint / 10);
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            if (skillname == firstmpwdownname[i])
                            {
                                // Kept negative because the heal and yakedo multipliers divide by
                                // 100 - mpwdown. A value of -20 here makes that divisor 120 and
                                // scales the multiplier to about 0.83.
                                firstmpwdown[i] = rate;
                                firstmpwdowntime[i] = time;
                                firstmpwdownname[i] = skillname;
                                calldamage(1, 30, rate, "mpw低下");
                                secontroller.PlayOneShot(statusdownse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first side-1 mpwdown slot whose time is negative.
                                if (firstmpwdowntime[i] < 0)
                                {
                                    firstmpwdown[i] = rate;
                                    firstmpwdowntime[i] = time;
                                    firstmpwdownname[i] = skillname;
                                    calldamage(1, 30, rate, "mpw低下");
                                    secontroller.PlayOneShot(statusdownse);

                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstmpwdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[3] marks an mpwdown icon.
                                    firsteffects[firstmpwdownobj[i]].SetActive(true);
                                    firsteffects[firstmpwdownobj[i]].GetComponent<Image>().sprite = effects[3];

                                    i = 10;
                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Side 2 mpwdown looks for an existing slot with this skillname first.
                            if (skillname == secondmpwdownname[i])
                            {
                                secondmpwdown[i] = rate;
                                secondmpwdowntime[i] = time;
                                secondmpwdownname[i] = skillname;
                                calldamage(2, 30, rate, "mpw低下");
                                secontroller.PlayOneShot(statusdownse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // With no name match, the first negative-time side-2 mpwdown slot
                                // is taken.
                                if (secondmpwdowntime[i] < 0)
                                {
                                    secondmpwdown[i] = rate;
                                    secondmpwdowntime[i] = time;
                                    secondmpwdownname[i] = skillname;
                                    calldamage(2, 30, rate, "mpw低下");
                                    secontroller.PlayOneShot(statusdownse);

                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondmpwdownobj[i] = j;
                                            break;
                                        }
                                    }

                                    // The reserved side-2 icon gets the mpwdown sprite.
                                    secondeffects[secondmpwdownobj[i]].SetActive(true);
                                    secondeffects[secondmpwdownobj[i]].GetComponent<Image>().sprite = effects[3];
                                    i = 10;
                                }
                            }
                        }
                    }
                }
                break;

            case 3:
                // Case 3 repeats the scheme on the def arrays, with a blue particle and sprite 4
                // for positive rates and 5 for negative ones.
                particlemain.startColor = new Color(0f, 0.5796201f, 0.8784314f, 1f);
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Match by skillname only. An expired defup slot with this name is
                            // refilled without a new icon.
                            if (skillname == firstdefupname[i])
                            {
                                firstdefup[i] = rate;
                                firstdefuptime[i] = time;
                                firstdefupname[i] = skillname;
                                calldamage(1, 30, rate, "def上昇");
                                secontroller.PlayOneShot(statusupse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // A side-1 defup slot is free only while its time is negative.
                                if (firstdefuptime[i] < 0)
                                {
                                    firstdefup[i] = rate;
                                    firstdefuptime[i] = time;
                                    firstdefupname[i] = skillname;
                                    calldamage(1, 30, rate, "def上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstdefupobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[4] marks a defup icon.
                                    firsteffects[firstdefupobj[i]].SetActive(true);
                                    firsteffects[firstdefupobj[i]].GetComponent<Image>().sprite = effects[4];

                                    i = 10;

                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        // Side 2 defup follows the same refresh-then-claim order.
                        for (int i = 0; i <= 9; i++)
                        {
                            if (skillname == seconddefupname[i])
                            {
                                seconddefup[i] = rate;
                                seconddefuptime[i] = time;
                                seconddefupname[i] = skillname;
                                calldamage(2, 30, rate, "def上昇");
                                secontroller.PlayOneShot(statusupse);
                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first side-2 defup slot with a negative time.
                                if (seconddefuptime[i] < 0)
                                {
                                    seconddefup[i] = rate;
                                    seconddefuptime[i] = time;
                                    seconddefupname[i] = skillname;
                                    calldamage(2, 30, rate, "def上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    secondeffectcount++;
                                    // Same cross-family icon search as every other side-2 claim.
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            
                                            seconddefupobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the defup sprite.
                                    secondeffects[seconddefupobj[i]].SetActive(true);
                                    secondeffects[seconddefupobj[i]].GetComponent<Image>().sprite = effects[4];
                                    i = 10;
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Same guard scaling as the other debuffs. guardpoint 0 turns any def debuff
                    // into 0, which is then stored and shown like any other.
                    rate = (rate * guardpoint / 10);
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // defdown has its own name array, so a defup slot from the same skill
                            // is left alone.
                            if (skillname == firstdefdownname[i])
                            {
                                firstdefdown[i] = rate;
                                firstdefdowntime[i] = time;
                                firstdefdownname[i] = skillname;
                                calldamage(1, 30, rate, "def低下");
                                secontroller.PlayOneShot(statusdownse);
                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first free side-1 defdown slot, free meaning a
                                // negative time.
                                if (firstdefdowntime[i] < 0)
                                {
                                    firstdefdown[i] = rate;
                                    firstdefdowntime[i] = time;
                                    firstdefdownname[i] = skillname;
                                    calldamage(1, 30, rate, "def低下");
                                    secontroller.PlayOneShot(statusdownse);

                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstdefdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[5] marks a defdown icon.
                                    firsteffects[firstdefdownobj[i]].SetActive(true);
                                    firsteffects[firstdefdownobj[i]].GetComponent<Image>().sprite = effects[5];

                                    i = 10;
                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Side 2 defdown refresh by skillname.
                            if (skillname == seconddefdownname[i])
                            {
                                seconddefdown[i] = rate;
                                seconddefdowntime[i] = time;
                                seconddefdownname[i] = skillname;
                                calldamage(2, 30, rate, "def低下");
                                secontroller.PlayOneShot(statusdownse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims a free side-2 defdown slot when no name matched.
                                if (seconddefdowntime[i] < 0)
                                {
                                    seconddefdown[i] = rate;
                                    seconddefdowntime[i] = time;
                                    seconddefdownname[i] = skillname;
                                    calldamage(2, 30, rate, "def低下");
                                    secontroller.PlayOneShot(statusdownse);
                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            seconddefdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the defdown sprite.
                                    secondeffects[seconddefdownobj[i]].SetActive(true);
                                    secondeffects[seconddefdownobj[i]].GetComponent<Image>().sprite = effects[5];

                                    i = 10;
                                }
                            }
                        }
                    }
                }
                break;

            // Case 4 heals hp on the target side at once instead of filling a slot. The start
            // colour has alpha 0, so the generic particle is transparent and a separate
            // healparticle carries the visual. The amount comes from the healed side's own mpw[0],
            // scaled by its mpw slots and by rate as a percent.
            case 4:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                int healpoint = 0;
                if (place == 1)
                {
                    // The heal particle uses fixed positions, x -4.5 for side 1 and +4.5 for the
                    // other side, both at y -4.2. particlepos is not used for it.
                    Instantiate(healparticle).transform.position = new Vector3(-4.5f, -4.2f, 0);
                    // Start at 100 percent and fold in all ten mpw slot pairs: multiply by (100 +
                    // up) / 100, then by 100 / (100 - down). Every slot is read regardless of its
                    // time. Example: slot 0 holding up 20 and slot 1 holding down -20 give 100 →
                    // 120, then 120 * 100 / 120 = 100, with the untouched slots leaving it
                    // unchanged.
                    int healmpwrate = 100;
                    for (int i = 0; i <= 9; i++)
                    {
                        // Dividing by 100 before multiplying back by 100 drops the fraction at
                        // each step. Two slots with up 33 give 133, then 133 * 133 / 100 = 176
                        // rather than 176.89.
                        healmpwrate = healmpwrate * (100 + firstmpwup[i]);
                        healmpwrate = healmpwrate / 100;
                        healmpwrate = healmpwrate * 100;
                        healmpwrate = healmpwrate / (100 - firstmpwdown[i]);
                    }
                    // heal = mpw[0] × multiplier / 100 × rate / 100, evaluated left to right in
                    // integers. Example: mpw 200, multiplier 120 and rate 50 give 24000 / 100 =
                    // 240, then 12000 / 100 = 120.
                    healpoint = firstmpw[0] * healmpwrate / 100 * rate / 100;
                    // Clamps the heal to the missing hp so hp stops at maxhp. With hp 950 of 1000,
                    // a heal of 120 becomes 50. At full hp it becomes 0, which is still applied,
                    // reported and sounded.
                    if (healpoint > firstmaxhp[0] - firsthp[0])
                    {
                        healpoint = firstmaxhp[0] - firsthp[0];
                    }
                    // Only index 0 of the hp array is changed.
                    firsthp[0] = firsthp[0] + healpoint;
                    // firsthpdelaytime is set to 10000 on every hp heal, including one clamped to
                    // 0.
                    firsthpdelaytime = 10000;
                    calldamage(1, 30, healpoint, "heal");
                    secontroller.PlayOneShot(healse);
                }
                else
                {
                    // This else takes any place other than 1. Unlike the slot cases, a place such
                    // as 3 here heals side 2.
                    Instantiate(healparticle).transform.position = new Vector3(4.5f, -4.2f, 0);
                    int healmpwrate = 100;
                    for (int i = 0; i <= 9; i++)
                    {
                        // Side 2's heal is scaled by side 2's own mpw slots, not by those of side
                        // 1.
                        healmpwrate = healmpwrate * (100 + secondmpwup[i]);
                        healmpwrate = healmpwrate / 100;
                        healmpwrate = healmpwrate * 100;
                        healmpwrate = healmpwrate / (100 - secondmpwdown[i]);
                    }
                    // Example: secondmpw[0] 80, multiplier 150 and rate 100 give 12000 / 100 =
                    // 120, then 12000 / 100 = 120 before the clamp.
                    healpoint = secondmpw[0] * healmpwrate / 100 * rate / 100;
                    // The clamp uses secondmaxhp[0] - secondhp[0], so side 2 also stops at its
                    // maximum.
                    if (healpoint > secondmaxhp[0] - secondhp[0])
                    {
                        healpoint = secondmaxhp[0] - secondhp[0];
                    }
                    secondhp[0] = secondhp[0] + healpoint;
                    // secondhpdelaytime gets the same 10000 as on side 1.
                    secondhpdelaytime = 10000;
                    calldamage(2, 30, healpoint, "heal");
                    secontroller.PlayOneShot(healse);
                }
                break;



            // Case 5 applies the same calculation to mp. The amount still comes from mpw[0] and
            // the mpw slots, but it is clamped to maxmp - mp, added to mp[0], and the mp delay
            // time is set to 10000.
            case 5:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                int mphealpoint = 0;
                if (place == 1)
                {
                    // mphealparticle uses the same fixed spots as the hp heal particle.
                    Instantiate(mphealparticle).transform.position = new Vector3(-4.5f, -4.2f, 0);
                    int healmpwrate = 100;
                    for (int i = 0; i <= 9; i++)
                    {
                        healmpwrate = healmpwrate * (100 + firstmpwup[i]);
                        healmpwrate = healmpwrate / 100;
                        healmpwrate = healmpwrate * 100;
                        healmpwrate = healmpwrate / (100 - firstmpwdown[i]);
                    }
                    // Example: mpw 150, multiplier 83 and rate 100 give 12450 / 100 = 124, then
                    // 12400 / 100 = 124 mp before the clamp.
                    mphealpoint = firstmpw[0] * healmpwrate / 100 * rate / 100;
                    // With mp 90 of 100, the 124 is cut to 10.
                    if (mphealpoint > firstmaxmp[0] - firstmp[0])
                    {
                        mphealpoint = firstmaxmp[0] - firstmp[0];
                    }
                    firstmp[0] = firstmp[0] + mphealpoint;
                    // Set on every mp heal, like the hp delay time in case 4.
                    firstmpdelaytime = 10000;
                    calldamage(1, 30, mphealpoint, "mpheal");
                    secontroller.PlayOneShot(healse);
                }
                else
                {
                    // Any place other than 1 restores side 2's mp.
                    Instantiate(mphealparticle).transform.position = new Vector3(4.5f, -4.2f, 0);
                    int healmpwrate = 100;
                    for (int i = 0; i <= 9; i++)
                    {
                        healmpwrate = healmpwrate * (100 + secondmpwup[i]);
                        healmpwrate = healmpwrate / 100;
                        healmpwrate = healmpwrate * 100;
                        healmpwrate = healmpwrate / (100 - secondmpwdown[i]);
                    }
                    mphealpoint = secondmpw[0] * healmpwrate / 100 * rate / 100;
                    // Side 2 mp is clamped the same way against secondmaxmp[0].
                    if (mphealpoint > secondmaxmp[0] - secondmp[0])
                    {
                        mphealpoint = secondmaxmp[0] - secondmp[0];
                    }
                    secondmp[0] = secondmp[0] + mphealpoint;
                    secondmpdelaytime = 10000;
                    calldamage(2, 30, mphealpoint, "mpheal");
                    secontroller.PlayOneShot(healse);
                }
                break;



            // Case 6 applies the same scheme to the bsp arrays, with an orange particle and
            // sprites 10 and 11.
            case 6:
                particlemain.startColor = new Color(1f, 0.6f, 0f, 1f);
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Refresh by name: rate and time are replaced and the existing icon is
                            // kept.
                            if (skillname == firstbspupname[i])
                            {
                                firstbspup[i] = rate;
                                firstbspuptime[i] = time;
                                firstbspupname[i] = skillname;
                                // i is set to 10 before the report and sound here; they still run
                                // because they sit in the same block.
                                i = 10;
                                atkupset = 1;
                                calldamage(1, 30, rate, "bsp上昇");
                                secontroller.PlayOneShot(statusupse);
                            }
                        }
                        // Only when no bspup slot matched by name.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // The first side-1 bspup slot with a negative time is claimed.
                                if (firstbspuptime[i] < 0)
                                {
                                    firstbspup[i] = rate;
                                    firstbspuptime[i] = time;
                                    firstbspupname[i] = skillname;
                                    calldamage(1, 30, rate, "bsp上昇");
                                    secontroller.PlayOneShot(statusupse);
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstbspupobj[i] = j;
                                            break;
                                        }
                                    }
                                    firsteffects[firstbspupobj[i]].SetActive(true);
                                    // effects[10] marks a bspup icon.
                                    firsteffects[firstbspupobj[i]].GetComponent<Image>().sprite = effects[10];

                                    i = 10;

                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        // Side 2 bspup refresh by skillname.
                        for (int i = 0; i <= 9; i++)
                        {
                            if (skillname == secondbspupname[i])
                            {
                                secondbspup[i] = rate;
                                secondbspuptime[i] = time;
                                secondbspupname[i] = skillname;
                                calldamage(2, 30, rate, "bsp上昇");
                                secontroller.PlayOneShot(statusupse);
                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first free side-2 bspup slot.
                                if (secondbspuptime[i] < 0)
                                {
                                    secondbspup[i] = rate;
                                    secondbspuptime[i] = time;
                                    secondbspupname[i] = skillname;
                                    calldamage(2, 30, rate, "bsp上昇");
                                    secontroller.PlayOneShot(statusupse);

                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondbspupobj[i] = j;
                                            break;
                                        }
                                    }
                                    secondeffects[secondbspupobj[i]].SetActive(true);
                                    // The side-2 icon takes the bspup sprite.
                                    secondeffects[secondbspupobj[i]].GetComponent<Image>().sprite = effects[10];

                                    i = 10;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // bsp debuffs get the same guard scaling. Rate -25 with guardpoint 12 gives
                    // -300 / 10 = -30.
                    rate = (rate * guardpoint / 10);
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // bspdown keeps its own names, separate from bspup.
                            if (skillname == firstbspdownname[i])
                            {
                                firstbspdown[i] = rate;
                                firstbspdowntime[i] = time;
                                firstbspdownname[i] = skillname;
                                calldamage(1, 30, rate, "bsp低下");
                                secontroller.PlayOneShot(statusdownse);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first side-1 bspdown slot whose time is negative.
                                if (firstbspdowntime[i] < 0)
                                {
                                    firstbspdown[i] = rate;
                                    firstbspdowntime[i] = time;
                                    firstbspdownname[i] = skillname;
                                    calldamage(1, 30, rate, "bsp低下");
                                    secontroller.PlayOneShot(statusdownse);
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstbspdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    firsteffects[firstbspdownobj[i]].SetActive(true);
                                    // effects[11] marks a bspdown icon.
                                    firsteffects[firstbspdownobj[i]].GetComponent<Image>().sprite = effects[11];

                                    i = 10;

                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Side 2 bspdown refresh by skillname.
                            if (skillname == secondbspdownname[i])
                            {
                                secondbspdown[i] = rate;
                                secondbspdowntime[i] = time;
                                secondbspdownname[i] = skillname;
                                calldamage(2, 30, rate, "bsp低下");
                                secontroller.PlayOneShot(statusdownse);
                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims a free side-2 bspdown slot.
                                if (secondbspdowntime[i] < 0)
                                {
                                    secondbspdown[i] = rate;
                                    secondbspdowntime[i] = time;
                                    secondbspdownname[i] = skillname;
                                    calldamage(2, 30, rate, "bsp低下");
                                    secontroller.PlayOneShot(statusdownse);
                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            
                                            secondbspdownobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the bspdown sprite.
                                    secondeffects[secondbspdownobj[i]].SetActive(true);
                                    secondeffects[secondbspdownobj[i]].GetComponent<Image>().sprite = effects[11];
                                    i = 10;
                                }
                            }
                        }
                    }
                }
                break;
            // Case 7 adds rate straight to the target side's boost counter, with no slot, no icon
            // and no guard scaling. The generic particle is transparent and boosthealparticle
            // carries the visual.
            case 7:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                
                int boosthealpoint = 0;



                // place 1 selects side 1; every other value selects side 2.
                if (place == 1)
                {
                    Instantiate(boosthealparticle).transform.position = new Vector3(-4.5f, -4.2f, 0);
                    // rate is used unchanged as the amount, and the same number is passed to
                    // calldamage.
                    boosthealpoint = rate;
                    firstboost = firstboost + boosthealpoint;
                    // Boost is capped at 5, and reaching the cap also resets firstboostcount to 0.
                    // Boost 3 plus rate 4 gives 7, which becomes 5 with the count cleared. Boost 2
                    // plus 2 gives 4, which is left as it is with the count untouched. Only the
                    // upper bound is applied in this method.
                    if (firstboost >= 5)
                    {
                        firstboost = 5;
                        firstboostcount = 0;
                    }
                    // The amount reported is the added rate, not the capped change.
                    calldamage(1, 30, boosthealpoint, "boostheal");
                    secontroller.PlayOneShot(healse);
                }
                else
                {
                    // Side 2 uses the mirrored position x +4.5.
                    Instantiate(boosthealparticle).transform.position = new Vector3(4.5f, -4.2f, 0);
                    boosthealpoint = rate;
                    secondboost = secondboost + boosthealpoint;
                    // Same cap of 5 and count reset for side 2.
                    if (secondboost >= 5)
                    {
                        secondboost = 5;
                        secondboostcount = 0;
                    }
                    calldamage(2, 30, boosthealpoint, "boostheal");
                    secontroller.PlayOneShot(healse);
                }
                break;


            // Case 8 records only a time and a name per slot. The size of rate is not stored, and
            // calldamage gets 0. A negative rate does nothing here except flip the particle at the
            // end.
            case 8:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                // Only a rate of 0 or more applies coolboost.
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Refresh by skillname, as in the stat cases.
                            if (skillname == firstcoolboostname[i])
                            {
                                
                                // Only the time is renewed on a recast. coolboost has no per-slot
                                // rate array in this method.
                                firstcoolboosttime[i] = time;
                                firstcoolboostname[i] = skillname;
                                calldamage(1, 30, 0, "coolboost");
                                secontroller.PlayOneShot(statusupse);

                                // A refresh spawns coolboostparticle at double scale beside side 1
                                // at y -3.
                                var cb = Instantiate(coolboostparticle);
                                cb.transform.position = new Vector3(-4.5f, -3, 0);
                                cb.transform.localScale= new Vector3(2, 2, 2);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            // Runs only when no coolboost slot carried this name.
                            for (int i = 0; i <= 9; i++)
                            {
                                // A slot with a negative time is free.
                                if (firstcoolboosttime[i] < 0)
                                {
                                    firstcoolboostname[i] = skillname;
                                    firstcoolboosttime[i] = time;
                                    calldamage(1, 30, 0, "coolboost");
                                    secontroller.PlayOneShot(statusupse);

                                    var cb = Instantiate(coolboostparticle);
                                    // The new-slot path places the particle at y -2.5 rather than
                                    // the -3 used on refresh.
                                    cb.transform.position = new Vector3(-4.5f, -2.5f, 0);
                                    cb.transform.localScale = new Vector3(2, 2, 2);


                                    // A new coolboost slot raises the count and reserves an icon
                                    // like any other family.
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstcoolboostobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[12] marks a coolboost icon.
                                    firsteffects[firstcoolboostobj[i]].SetActive(true);
                                    firsteffects[firstcoolboostobj[i]].GetComponent<Image>().sprite = effects[12];

                                    i = 10;

                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        // Side 2 coolboost refresh by skillname.
                        for (int i = 0; i <= 9; i++)
                        {
                            if (skillname == secondcoolboostname[i])
                            {
                                secondcoolboosttime[i] = time;
                                secondcoolboostname[i] = skillname;
                                calldamage(2, 30, 0, "coolboost");
                                secontroller.PlayOneShot(statusupse);

                                // The side-2 refresh particle sits at x +4.5 with the same double
                                // scale.
                                var cb = Instantiate(coolboostparticle);
                                cb.transform.position = new Vector3(4.5f, -3, 0);
                                cb.transform.localScale = new Vector3(2, 2, 2);
                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first free side-2 coolboost slot.
                                if (secondcoolboosttime[i] < 0)
                                {
                                    secondcoolboostname[i] = skillname;
                                    secondcoolboosttime[i] = time;
                                    calldamage(2, 30, 0, "coolboost");
                                    secontroller.PlayOneShot(statusupse);
                                    // On side 2 both paths place the particle at y -3.
                                    var cb = Instantiate(coolboostparticle);
                                    cb.transform.position = new Vector3(4.5f, -3, 0);
                                    cb.transform.localScale = new Vector3(2, 2, 2);


                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondcoolboostobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the coolboost sprite.
                                    secondeffects[secondcoolboostobj[i]].SetActive(true);
                                    secondeffects[secondcoolboostobj[i]].GetComponent<Image>().sprite = effects[12];
                                    i = 10;
                                }
                            }
                        }
                    }

                }
                break;

            // Case 11, yakedo, stores a damage value, a time and a span per slot for the target
            // side. There is no name lookup, so every call claims a new free slot and a repeat
            // stacks another slot. The damage is computed from the opposite side's mpw values, not
            // the target's.
            case 11:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                // A negative rate leaves all yakedo state unchanged.
                if (rate >= 0)
                {
                    // Unlike the stat cases, the positive rate itself is scaled by the target's
                    // guardpoint. Rate 40 with guardpoint 7 gives 280 / 10 = 28.
                    rate = (rate * guardpoint / 10);

                    if (place == 1)
                    {
                        // atkupset is still 0 here because nothing in this case sets it, so this
                        // test always passes.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Takes the first side-1 yakedo slot whose time is negative. If
                                // none is free, the yakedo is dropped.
                                if (firstyakedotime[i] < 0)
                                {
                                    // The multiplier is built from side 2's mpwup and mpwdown,
                                    // because the target is side 1 and the damage is sourced from
                                    // the other side. It uses the same integer folding as the
                                    // heals.
                                    int yakedompwrate = 100;
                                    int yakedoguardp;
                                    for (int j = 0; j <= 9; j++)
                                    {
                                        yakedompwrate = yakedompwrate * (100 + secondmpwup[j]);
                                        yakedompwrate = yakedompwrate / 100;
                                        yakedompwrate = yakedompwrate * 100;
                                        yakedompwrate = yakedompwrate / (100 - secondmpwdown[j]);
                                    }
                                    yakedoguardp = 100;
                                    for (int j = 0; j <= 9; j++)
                                    {
                                        yakedoguardp = yakedoguardp * (100 + firstdefup[j]);
                                        yakedoguardp = yakedoguardp / 100;
                                        yakedoguardp = yakedoguardp * 100;
                                        yakedoguardp = yakedoguardp / (100 - firstdefdown[j]);
                                    }
                                    // The multiplier is floored at 10, so stacked debuffs cannot
                                    // take the damage below 10 percent of the mpw-based amount.
                                    if (yakedompwrate <= 10)
                                    {
                                        yakedompwrate = 10;
                                    }
                                    if (yakedoguardp <= 10)
                                    {
                                        yakedoguardp = 10;
                                    }
                                    // Stored damage = secondmpw[0] × multiplier / 100 × rate /
                                    // 100. With secondmpw[0] 300, multiplier 100 and scaled rate
                                    // 28, that is 300, then 8400 / 100 = 84.
                                    firstyakedodamage[i] = secondmpw[0] * yakedompwrate / 100 * rate / 100;
                                    // boostresetcall receives the target side and 3 before the
                                    // time and span are written.
                                    boostresetcall(1, 3);
                                    // A new time written here marks the slot as occupied for later
                                    // free-slot searches.
                                    firstyakedotime[i] = time;
                                    // Stores span, which falls back to 0 when the RPC caller
                                    // leaves it out.
                                    firstyakedospan[i] = span;
                                    // calldamage gets 0 here, so the stored damage is not reported
                                    // when the yakedo is applied.
                                    calldamage(1, 30, 0, "火傷");
                                    secontroller.PlayOneShot(yakedose);
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstyakedoobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[6] marks a yakedo icon.
                                    firsteffects[firstyakedoobj[i]].SetActive(true);
                                    firsteffects[firstyakedoobj[i]].GetComponent<Image>().sprite = effects[6];

                                    i = 10;
                                }
                            }
                        }
                    }
                    else if(place==2)
                    {
                        // Always true here as well, so each side-2 yakedo claims a fresh slot.
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                if (secondyakedotime[i] < 0)
                                {
                                    // For target side 2, the multiplier comes from side 1's mpw
                                    // slots.
                                    int yakedompwrate = 100;
                                    int yakedoguardp;
                                    for (int j = 0; j <= 9; j++)
                                    {
                                        yakedompwrate = yakedompwrate * (100 + firstmpwup[j]);
                                        yakedompwrate = yakedompwrate / 100;
                                        yakedompwrate = yakedompwrate * 100;
                                        yakedompwrate = yakedompwrate / (100 - firstmpwdown[j]);
                                    }
                                    yakedoguardp = 100;
                                    for (int j = 0; j <= 9; j++)
                                    {
                                        yakedoguardp = yakedoguardp * (100 + seconddefup[j]);
                                        yakedoguardp = yakedoguardp / 100;
                                        yakedoguardp = yakedoguardp * 100;
                                        yakedoguardp = yakedoguardp / (100 - seconddefdown[j]);
                                    }
                                    if (yakedompwrate <= 10)
                                    {
                                        yakedompwrate = 10;
                                    }
                                    if (yakedoguardp <= 10)
                                    {
                                        yakedoguardp = 10;
                                    }
                                    // Side-2 yakedo damage is based on firstmpw[0]. Example:
                                    // firstmpw[0] 120, multiplier 66 and rate 50 give 7920 / 100 =
                                    // 79, then 3950 / 100 = 39.
                                    secondyakedodamage[i] = firstmpw[0] * yakedompwrate / 100 * rate / 100;
                                    boostresetcall(2, 3);
                                    secondyakedotime[i] = time;
                                    // span is kept per slot, in step with the damage and the time.
                                    secondyakedospan[i] = span;
                                    calldamage(2, 30, 0, "火傷");
                                    secontroller.PlayOneShot(yakedose);

                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondyakedoobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the yakedo sprite.
                                    secondeffects[secondyakedoobj[i]].SetActive(true);
                                    secondeffects[secondyakedoobj[i]].GetComponent<Image>().sprite = effects[6];

                                    i = 10;
                                }
                            }
                        }
                    }
                }
                break;
            // Case 12, counter, keeps a rate, a time and a name per slot under the same
            // refresh-or-claim rule. It spawns counteractiveparticle on both paths, so a recast
            // replays the visual.
            case 12:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                // Only a rate of 0 or more arms a counter.
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Refresh by skillname: the rate and time of the existing slot are
                            // replaced.
                            if (skillname == firstcountername[i])
                            {
                                // The counter rate is stored as given, with no guard scaling.
                                firstcounterrate[i] = rate;
                                firstcountertime[i] = time;
                                firstcountername[i] = skillname;
                                calldamage(1, 30, 0, "カウンター");
                                secontroller.PlayOneShot(counterse);
                                // Placed at x -3.5 and y -2.6 with unit scale for side 1.
                                var ca = Instantiate(counteractiveparticle);
                                ca.transform.position = new Vector3(-3.5f, -2.6f, 0);
                                ca.transform.localScale = new Vector3(1f, 1f, 1f);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first side-1 counter slot whose time is negative.
                                if (firstcountertime[i] < 0)
                                {
                                    firstcountername[i] = skillname;
                                    firstcounterrate[i] = rate;
                                    firstcountertime[i] = time;
                                    calldamage(1, 30, 0, "カウンター");
                                    secontroller.PlayOneShot(counterse);

                                    var ca = Instantiate(counteractiveparticle);
                                    ca.transform.position = new Vector3(-3.5f, -2.6f, 0);
                                    ca.transform.localScale = new Vector3(1f, 1f, 1f);

                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstcounterobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[7] marks a counter icon.
                                    firsteffects[firstcounterobj[i]].SetActive(true);
                                    firsteffects[firstcounterobj[i]].GetComponent<Image>().sprite = effects[7];
                                    i = 10;
                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Side 2 counter refresh by skillname.
                            if (skillname == secondcountername[i])
                            {
                                secondcounterrate[i] = rate;
                                secondcountertime[i] = time;
                                secondcountername[i] = skillname;
                                calldamage(2, 30, 0, "カウンター");
                                secontroller.PlayOneShot(counterse);
                                var ca = Instantiate(counteractiveparticle);
                                ca.transform.position = new Vector3(3.5f, -2.6f, 0);
                                // The negative x scale mirrors the particle horizontally for side
                                // 2, which sits at x +3.5 against side 1's -3.5.
                                ca.transform.localScale = new Vector3(-1, 1, 1);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first free side-2 counter slot.
                                if (secondcountertime[i] < 0)
                                {
                                    secondcountername[i] = skillname;
                                    secondcounterrate[i] = rate;
                                    secondcountertime[i] = time;
                                    calldamage(2, 30, 0, "カウンター");
                                    secontroller.PlayOneShot(counterse);
                                    // The new-slot path spawns the same mirrored particle as a
                                    // refresh.
                                    var ca = Instantiate(counteractiveparticle);
                                    ca.transform.position = new Vector3(3.5f, -2.6f, 0);
                                    ca.transform.localScale = new Vector3(-1, 1, 1);
                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondcounterobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the counter sprite.
                                    secondeffects[secondcounterobj[i]].SetActive(true);
                                    secondeffects[secondcounterobj[i]].GetComponent<Image>().sprite = effects[7];
                                    i = 10;
                                }
                            }
                        }
                    }

                }
                break;
            // Case 13 stores rate as a shield amount per slot, with no time and no name. The
            // amount itself marks whether a slot is in use, and every application takes a new
            // slot.
            case 13:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                // Only a rate of 0 or more creates a shield.
                if (rate >= 0)
                {
                    if (place == 1)
                    {
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // A slot is free when its amount is 0 or below. A shield cast with
                                // rate 0 fills a slot that the next call will see as free again.
                                if (firstdamageshield[i] <= 0)
                                {
                                    // The amount is stored without guard scaling.
                                    firstdamageshield[i] = rate;
                                    secontroller.PlayOneShot(damageshieldse);

                                    // The shield size is not passed on; calldamage gets 0.
                                    calldamage(1, 30, 0, "ダメージシールド");
                                    var ds = Instantiate(damageshieldparticle);
                                    // The side-1 particle keeps the prefab's own scale, since only
                                    // its position is set.
                                    ds.transform.position = new Vector3(-5f, -2.5f, 0);
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstdamageshieldobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[8] marks a damage shield icon.
                                    firsteffects[firstdamageshieldobj[i]].SetActive(true);
                                    firsteffects[firstdamageshieldobj[i]].GetComponent<Image>().sprite = effects[8];
                                    i = 10;
                                }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Side 2 uses the same rule, treating an amount of 0 or below as
                                // free.
                                if (seconddamageshield[i] <= 0)
                                {
                                    seconddamageshield[i] = rate;
                                    calldamage(2, 30, 0, "ダメージシールド");
                                    secontroller.PlayOneShot(damageshieldse);
                                    var ds = Instantiate(damageshieldparticle);
                                    ds.transform.position = new Vector3(5f, -2.5f, 0);
                                    // Mirrored horizontally for side 2 at x +5.
                                    ds.transform.localScale = new Vector3(-1f, 1, 1);

                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            seconddamageshieldobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the damage shield sprite.
                                    secondeffects[seconddamageshieldobj[i]].SetActive(true);
                                    secondeffects[seconddamageshieldobj[i]].GetComponent<Image>().sprite = effects[8];
                                    i = 10;
                                }
                            }
                        }
                    }
                }
                break;

            // Case 14, mahi, stores only a time and a name. Here guardpoint scales the time
            // instead of the rate, and rate only needs to be 0 or more.
            case 14:
                particlemain.startColor = new Color(1f, 0.05f, 0f, 0f);
                // A negative rate applies no mahi.
                if (rate >= 0)
                {
                    // Time 50 with guardpoint 4 gives 200 / 10 = 20. guardpoint 0 gives 0, which
                    // still counts as an occupied slot, because a slot is free only when its time
                    // is negative.
                    time = (time * guardpoint / 10);
                    if (place == 1)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Refresh by skillname: the scaled time replaces the old one.
                            if (skillname == firstmahiname[i])
                            {
                                firstmahitime[i] = time;
                                firstmahiname[i] = skillname;
                                secontroller.PlayOneShot(mahise);
                                calldamage(1, 30, 0, "麻痺");
                                var ma = Instantiate(mahiparticle);
                                ma.transform.position = new Vector3(-4.5f, -3, 0);
                                ma.transform.localScale = new Vector3(1, 1, 1);

                                i = 10;
                                atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first side-1 mahi slot whose time is negative.
                                if (firstmahitime[i] < 0)
                                {
                                    firstmahiname[i] = skillname;
                                    firstmahitime[i] = time;
                                    calldamage(1, 30, 0, "麻痺");
                                    secontroller.PlayOneShot(mahise);
                                    // mahiparticle appears at x -4.5 and y -3 on both paths for
                                    // side 1.
                                    var ma = Instantiate(mahiparticle);
                                    ma.transform.position = new Vector3(-4.5f, -3, 0);
                                    ma.transform.localScale = new Vector3(1, 1, 1);
                                    firsteffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != firstatkupobj[k] && j != firstmpwupobj[k] && j != firstdefupobj[k] && j != firstatkdownobj[k] && j != firstmpwdownobj[k] && j != firstdefdownobj[k] && j != firstyakedoobj[k] && j != firstcounterobj[k] && j != firstdamageshieldobj[k] && j != firstmahiobj[k] && j != firstbspupobj[k] && j != firstbspdownobj[k] && j != firstcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            firstmahiobj[i] = j;
                                            break;
                                        }
                                    }
                                    // effects[9] marks a mahi icon.
                                    firsteffects[firstmahiobj[i]].SetActive(true);
                                    firsteffects[firstmahiobj[i]].GetComponent<Image>().sprite = effects[9];
                                    i = 10;
                                    }
                            }
                        }
                    }
                    else if (place == 2)
                    {
                        for (int i = 0; i <= 9; i++)
                        {
                            // Side 2 mahi refresh by skillname, using a time scaled by
                            // secondguardpoint.
                            if (skillname == secondmahiname[i])
                            {
                                secondmahitime[i] = time;
                                secondmahiname[i] = skillname;
                                calldamage(2, 30, 0, "麻痺");
                                secontroller.PlayOneShot(mahise);
                                var ma = Instantiate(mahiparticle);
                                ma.transform.position = new Vector3(4.5f, -3, 0);
                                // Mirrored horizontally for side 2.
                                ma.transform.localScale = new Vector3(-1, 1, 1);

                                i = 10;
                                    atkupset = 1;
                            }
                        }
                        if (atkupset == 0)
                        {
                            for (int i = 0; i <= 9; i++)
                            {
                                // Claims the first free side-2 mahi slot.
                                if (secondmahitime[i] < 0)
                                {
                                    secondmahiname[i] = skillname;
                                    secondmahitime[i] = time;
                                    calldamage(2, 30, 0, "麻痺");
                                    secontroller.PlayOneShot(mahise);
                                    var ma = Instantiate(mahiparticle);
                                    ma.transform.position = new Vector3(4.5f, -3, 0);
                                    ma.transform.localScale = new Vector3(-1, 1, 1);


                                    secondeffectcount++;
                                    for (int j = 0; j <= 99; j++)
                                    {
                                        int judge = 0;
                                        for (int k = 0; k <= 9; k++)
                                        {
                                            if (j != secondatkupobj[k] && j != secondmpwupobj[k] && j != seconddefupobj[k] && j != secondatkdownobj[k] && j != secondmpwdownobj[k] && j != seconddefdownobj[k] && j != secondyakedoobj[k] && j != secondcounterobj[k] && j != seconddamageshieldobj[k] && j != secondmahiobj[k] && j != secondbspupobj[k] && j != secondbspdownobj[k] && j != secondcoolboostobj[k])
                                            {
                                                judge = judge + 1;
                                            }
                                        }
                                        if (judge == 10)
                                        {
                                            secondmahiobj[i] = j;
                                            break;
                                        }
                                    }
                                    // The side-2 icon takes the mahi sprite.
                                    secondeffects[secondmahiobj[i]].SetActive(true);
                                    secondeffects[secondmahiobj[i]].GetComponent<Image>().sprite = effects[9];
                                    i = 10;
                                }
                            }
                        }
                    }
                }
                 break;
        }

        

        // The flip tests rate after any guard scaling, so it follows the value actually stored. A
        // debuff truncated to 0 is not flipped. A negative rate in a case that ignores negatives,
        // such as coolboost or yakedo, is still flipped.
        if (rate < 0)
        {
            // Negating the y scale turns the generic particle upside down and keeps x and z as the
            // prefab had them.
            particle.transform.localScale = new Vector3(particle.transform.localScale.x, -particle.transform.localScale.y, particle.transform.localScale.z);
        }
    }
}
