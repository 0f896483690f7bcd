/*
 * Runs one character's six skills for the side given by playernumber.player. It reads that side's
 * trigger code from gamemanager, then starts the animation, sound and cooldown and pays any MP
 * cost. It also sets actcode to the first stage of the chosen skill. On each frame, every stage
 * fires once when the milliseconds elapsed since the side's action start pass its threshold, then
 * advances actcode. Offline, when this character is player 2, a CPU routine picks skills itself
 * once its cooldown and wait time have run out.
 */
using UnityEngine;
using DG.Tweening;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using UnityEngine.SceneManagement;

public class machthundervoltcontroller : MonoBehaviourPunCallbacks
{	
	/// <summary>
	/// Six spawn points for the balls of the actcode 25 skill; all six entries are read and must be
	/// assigned.
	/// </summary>
	public GameObject[] raikos = new GameObject[6];
	/// <summary>
	/// Seconds the CPU still waits before acting. It is reset to cpuwaittimedef after each CPU
	/// action.
	/// </summary>
	private float cpuwaittime = 2 ;
    private float cpuwaittimedef = 1;
	public AudioSource secontroller;
    private Animator animator;
    private gamemanager manager;
    private playernumber playernumber;
    public GameObject swordwave1;
    public GameObject swordwave2;
    public GameObject tsubamewave;
    public GameObject changesphere;
    public GameObject raikoball;
    private int currenttime;
    /// <summary>
    /// Stage counter shared by both sides' logic. Skills use ranges 1–5, 6–8, 10–13, 15–17, 20–22
    /// and 25–27. Each block fires once and then moves actcode up by one.
    /// </summary>
    private int actcode;
	private bool offline;
    public AudioClip boomerangse;
	public AudioClip chargese;
	public AudioClip jumpreadyse;
	public AudioClip swordswingse;
	public AudioClip movese;
	public AudioClip wadaikose;
	public AudioClip swordse;
	public AudioClip thunderballse;
	public AudioClip jumpse;
    // Start is called before the first frame update
    void Start()
    {
		// The initial field values are overwritten here by the menu's CPU wait setting.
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
        // The Photon server timestamp is in milliseconds, on the same clock in which the action
        // start times are stored.
        currenttime = PhotonNetwork.ServerTimestamp;
        if (playernumber.player == 1) {
            if (manager.firsthp[0] > 0) {
                // Elapsed milliseconds since this side's action began; every stage threshold below
                // is compared against it.
                int time = currenttime - manager.firstactionstarttime;
                // Trigger codes 1–3 need only the character to be alive. Codes 4–6 need 50, 70 or
                // 90 MP.
                if (manager.triggernum1 == 1) {
                    if (manager.firsthp[0] > 0) {
                        secontroller.PlayOneShot(boomerangse);
                        animator.SetTrigger("shidenzantrigger");
                        actcode = 1;
                        // The cooldown is in milliseconds and goes to manager.cooltime[0] for
                        // player 1.
                        coolset(1,5500);
                    }
                }
                if (manager.triggernum1 == 2) {
                    if (manager.firsthp[0] > 0) {
                        secontroller.PlayOneShot(chargese);
                        animator.SetTrigger("fufutsunokitrigger");
                        actcode = 6;
                        coolset(1,4500);
                    }
                }
                if (manager.triggernum1 == 3) {
                    if (manager.firsthp[0] > 0) {
                        secontroller.PlayOneShot(jumpreadyse);
                        animator.SetTrigger("tsubamegaeritrigger");
                        actcode = 10;
                        coolset(1,3750);
						// The jump sound follows the ready sound 0.75 seconds later.
						DOVirtual.DelayedCall(0.75f, () => {
							secontroller.PlayOneShot(jumpse);
						});
                    }
                }
                if (manager.triggernum1 == 4) {
                    if (manager.firstmp[0] >= 50) {
                        secontroller.PlayOneShot(swordswingse);
                        animator.SetTrigger("bchargetrigger");
                        actcode = 15;
                        coolset(1,3500);
                        mpcall(50, 1);
                    }
                }
                if (manager.triggernum1 == 5) {
                    if (manager.firstmp[0] >= 70) {
                        secontroller.PlayOneShot(chargese);
                        animator.SetTrigger("joufutsunokitrigger");
                        actcode = 20;
                        coolset(1,3500);
                        mpcall(70, 1);
                    }
                }
                if (manager.triggernum1 == 6) {
                    if (manager.firstmp[0] >= 90) {
                        secontroller.PlayOneShot(movese);
                        animator.SetTrigger("raikorokudendaigyokugekitrigger");
                        actcode = 25;
                        coolset(1,7000);
                        mpcall(90, 1);
						DOVirtual.DelayedCall(1.2f, () => {
							secontroller.PlayOneShot(wadaikose);
						});
						DOVirtual.DelayedCall(1.5f, () => {
							secontroller.PlayOneShot(boomerangse);
						});
                    }
                }
                // The stage blocks are checked in ascending order within one pass. After a long
                // frame gap, several stages can therefore fire in the same Update. For example, at
                // time 2200, stages 1 and 2 both spawn waves.
                if (actcode == 1) {
                    if (time > 1450) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(swordwave1);
                        // Player 1's waves start on the left and target side 2. Player 2's copies
                        // mirror the X position and rotate the wave about 180 degrees.
                        wave.transform.position = new Vector3(-2.4f, -3.5f, 0f);
                        // Damage is scaled by (boost + 2) / 2, multiplying first: boost 0 gives x1,
                        // boost 1 gives x1.5, boost 2 gives x2.
                        wave.GetComponent<shidenwavecontroller>().targetset(2, manager.getstatus(1,1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 2) {
                    if (time > 2166) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(swordwave2);
                        wave.transform.position = new Vector3(-2.5f, -1.8f, 0f);
                        wave.GetComponent<shidenwavecontroller>().targetset(2, manager.getstatus(1,1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 3) {
                    if (time > 2833) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(swordwave2);
                        wave.transform.position = new Vector3(-2.5f, -1.1f, 0f);
                        wave.transform.eulerAngles = new Vector3(0, 0, -15f);
                        wave.GetComponent<shidenwavecontroller>().targetset(2, manager.getstatus(1,1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                // The boost is reset at 5500 ms, which matches the cooldown set for this skill.
                if (actcode == 4) {
                    if (time > 5500) {
                        actcode += 1;
                        boostreset(1, 1);
                    }
                }
                if (actcode == 6) {
                    if (time > 2500) {
                        actcode += 1;
                        // The third argument uses the same boost scaling as damage. For example,
                        // with boost 1 it is 30 * 3 / 2 = 45.
                        manager.statuscall(new Vector3(-5f,-5.5f,0f), 1, 30 * (manager.boostget(1) + 2) / 2, 6, 40000, "富湧の気", 0);
                    }
                }
                if (actcode == 7) {
                    if (time > 4500) {
                        actcode += 1;
                        boostreset(1, 1);
                    }
                }
                if (actcode == 10) {
                    if (time > 1500) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(tsubamewave);
                        wave.transform.position = new Vector3(-2.9f, -0.8f, 0f);
                        wave.transform.eulerAngles = new Vector3(0, 0, -12f);
                        wave.GetComponent<shidenwavecontroller>().targetset(2, manager.getstatus(1,1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 11) {
                    if (time > 1750) {
                        actcode += 1;
                        // The character change needs firstlife of at least 2. The pre-change is
                        // requested only by the client that controls side 1, or when offline. The
                        // sphere effect, however, is spawned on any client.
                        if (manager.firstlife >= 2) {
                            if (manager.yournumber == 1 || menucontroller.getoffline()) {
                                manager.prechangefromoutside(1,1,false);
                            }
                        }
                        if (manager.firstlife >= 2) {
                            GameObject sphere = Instantiate(changesphere);
                            sphere.transform.position = new Vector3(-5.5f, 0f, 0f);
                        }
                    }
                }
                if (actcode == 12) {
                    if (time > 2750) {
                        actcode += 1;
                        if (manager.firstlife >= 2) {
                            if (manager.yournumber == 1 || menucontroller.getoffline()) {
                                // The change completes at 2750 ms, one second after the pre-change
                                // request.
                                manager.changefromoutside(1,1,false);
                            }
                        }
                    }
                }
                if (actcode == 15) {
					if (time > 2000) {
						actcode += 1;
						// Here the boost is added directly (2 + boost) instead of scaling the
						// value by (boost + 2) / 2.
						manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, 2 + manager.boostget(1), 7, 30000, "M・Bチャージ", 0);
						}
				}
				if (actcode == 16) {
					if (time > 3500) {
						actcode += 1;
						// The MP skills call manager.boostreset with 2 directly, while the other
						// skills go through the boostreset wrapper to boostresetcall with 1.
						manager.boostreset(1, 2);
					}
				}
				if (actcode == 20) {
					if (time > 2000) {
						actcode += 1;
						// The duration is scaled by boost too. For example, boost 0 gives 30000
						// and boost 2 gives 60000.
						manager.statuscall(new Vector3(-4.1f, -5.5f, 0f), 1, 2 + manager.boostget(1), 8, 30000 * (2 + manager.boostget(1)) / 2, "常湧の気", 0);
					}
				}
				if (actcode == 21) {
					if (time > 3500) {
						actcode += 1;
						manager.boostreset(1, 2);
					}
				}
				if (actcode == 25) {
					if (time > 5000) {
						actcode += 1;
						secontroller.PlayOneShot(thunderballse);
						// One ball spawns at each of the six raikos. Its damage is based on
						// getstatus(2,1) rather than the getstatus(1,1) value the sword waves use.
						for (int i = 0;i < 6; i++) {
							GameObject ball = Instantiate(raikoball);
							ball.transform.position = raikos[i].transform.position;
							ball.GetComponent<raikoballcontroller>().targetset(2, manager.getstatus(2,1) * (manager.boostget(1) + 2) / 2, PhotonNetwork.ServerTimestamp);
						}
					}
				}
				if (actcode == 26) {
					if (time > 7000) {
                    	actcode += 1;
                    	manager.boostreset(1, 2);
                	}
				}
				// The trigger is cleared after every frame that has one, whether or not a skill
				// started. A request for an MP skill made without enough MP is therefore dropped
				// rather than retried.
				if (manager.triggernum1 != 0) {
					manager.resetaction(1);
				}
            }
        }
        // This block mirrors player 1's logic: it reads triggernum2, secondhp and secondmp, uses
        // cooltime[1], targets side 1, and places effects at positive X.
        if (playernumber.player == 2) {
            if (manager.secondhp[0] > 0) {
                int time = currenttime - manager.secondactionstarttime;
                if (manager.triggernum2 == 1) {
                    if (manager.secondhp[0] > 0) {
                        secontroller.PlayOneShot(boomerangse);
                        animator.SetTrigger("shidenzantrigger");
                        actcode = 1;
                        coolset(2,5500);
                    }
                }
                if (manager.triggernum2 == 2) {
                    if (manager.secondhp[0] > 0) {
                        secontroller.PlayOneShot(chargese);
                        animator.SetTrigger("fufutsunokitrigger");
                        actcode = 6;
                        coolset(2,4500);
                    }
                }
                if (manager.triggernum2 == 3) {
                    if (manager.secondhp[0] > 0) {
                        secontroller.PlayOneShot(jumpreadyse);
                        animator.SetTrigger("tsubamegaeritrigger");
                        actcode = 10;
                        coolset(2,3750);
						DOVirtual.DelayedCall(0.75f, () => {
							secontroller.PlayOneShot(jumpse);
						});
                    }
                }
                if (manager.triggernum2 == 4) {
                    // In the player 2 MP skills the sound plays after the MP is spent. Within the
                    // same frame this order has no effect.
                    if (manager.secondmp[0] >= 50) {
                        animator.SetTrigger("bchargetrigger");
                        actcode = 15;
                        coolset(2,3500);
                        mpcall(50, 2);
                        secontroller.PlayOneShot(swordswingse);
                    }
                }
                if (manager.triggernum2 == 5) {
                    if (manager.secondmp[0] >= 70) {
                        animator.SetTrigger("joufutsunokitrigger");
                        actcode = 20;
                        coolset(2,3500);
                        mpcall(70, 2);
                        secontroller.PlayOneShot(chargese);
                    }
                }
                if (manager.triggernum2 == 6) {
                    if (manager.secondmp[0] >= 90) {
                        secontroller.PlayOneShot(movese);
                        animator.SetTrigger("raikorokudendaigyokugekitrigger");
                        actcode = 25;
                        coolset(2,7000);
                        mpcall(90, 2);
						DOVirtual.DelayedCall(1.2f, () => {
							secontroller.PlayOneShot(wadaikose);
						});
						DOVirtual.DelayedCall(1.5f, () => {
							secontroller.PlayOneShot(boomerangse);
						});
                    }
                }
                if (actcode == 1) {
                    if (time > 1450) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(swordwave1);
                        wave.transform.position = new Vector3(2.4f, -3.5f, 0f);
						wave.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                        wave.GetComponent<shidenwavecontroller>().targetset(1, manager.getstatus(1,2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 2) {
                    if (time > 2166) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(swordwave2);
                        wave.transform.position = new Vector3(2.5f, -1.8f, 0f);
						wave.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                        wave.GetComponent<shidenwavecontroller>().targetset(1, manager.getstatus(1,2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 3) {
                    if (time > 2833) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(swordwave2);
                        wave.transform.position = new Vector3(2.5f, -1.1f, 0f);
						wave.transform.eulerAngles = new Vector3(0f, 0f, -165f);
                        wave.GetComponent<shidenwavecontroller>().targetset(1, manager.getstatus(1,2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 4) {
                    if (time > 5500) {
                        actcode += 1;
                        boostreset(2, 1);
                    }
                }
                if (actcode == 6) {
                    if (time > 2500) {
                        actcode += 1;
                        // The third argument is scaled by player 2's boost. For example, with
                        // boost 2 it is 30 * 4 / 2 = 60.
                        manager.statuscall(new Vector3(5f,-5.5f,0f), 2, 30 * (manager.boostget(2) + 2) / 2, 6, 40000, "富湧の気", 0);
                    }
                }
                if (actcode == 7) {
                    if (time > 4500) {
                        actcode += 1;
                        boostreset(2, 1);
                    }
                }
                if (actcode == 10) {
                    if (time > 1500) {
                        secontroller.PlayOneShot(swordse);
                        actcode += 1;
                        GameObject wave = Instantiate(tsubamewave);
                        wave.transform.position = new Vector3(2.9f, -0.8f, 0f);
						wave.transform.eulerAngles = new Vector3(0f, 0f, -168f);
                        wave.GetComponent<shidenwavecontroller>().targetset(1, manager.getstatus(1,2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
                    }
                }
                if (actcode == 11) {
                    if (time > 1750) {
                        actcode += 1;
                        // The same ownership rule as for player 1 applies: only the client that
                        // controls side 2, or an offline game, requests the change.
                        if (manager.secondlife >= 2) {
                            if (manager.yournumber == 2 || menucontroller.getoffline()) {
                                manager.prechangefromoutside(2,1,false);
                            }
                        }
                        if (manager.secondlife >= 2) {
                            GameObject sphere = Instantiate(changesphere);
                            sphere.transform.position = new Vector3(5.5f, 0f, 0f);
                        }
                    }
                }
                if (actcode == 12) {
                    if (time > 2750) {
                        actcode += 1;
                        if (manager.secondlife >= 2) {
                            if (manager.yournumber == 2 || menucontroller.getoffline()) {
                                manager.changefromoutside(2,1,false);
                            }
                        }
                    }
                }
                if (actcode == 15) {
					if (time > 2000) {
						actcode += 1;
						manager.statuscall(new Vector3(4.1f, -5.5f, 0), 2, 2 + manager.boostget(2), 7, 30000, "M・Bチャージ", 0);
						}
				}
				if (actcode == 16) {
					if (time > 3500) {
						actcode += 1;
						manager.boostreset(2, 2);
					}
				}
				if (actcode == 20) {
					if (time > 2000) {
						actcode += 1;
						manager.statuscall(new Vector3(4.1f, -5.5f, 0), 2, 2 + manager.boostget(2), 8, 30000 * (2 + manager.boostget(2)) / 2, "常湧の気", 0);
					}
				}
				if (actcode == 21) {
					if (time > 3500) {
						actcode += 1;
						manager.boostreset(2, 2);
					}
				}
				// The balls target side 1 and take their damage from getstatus(2,2) scaled by
				// player 2's boost.
				if (actcode == 25) {
					if (time > 5000) {
						secontroller.PlayOneShot(thunderballse);
						actcode += 1;
						for (int i = 0;i < 6; i++) {
							GameObject ball = Instantiate(raikoball);
							ball.transform.position = raikos[i].transform.position;
							ball.GetComponent<raikoballcontroller>().targetset(1, manager.getstatus(2,2) * (manager.boostget(2) + 2) / 2, PhotonNetwork.ServerTimestamp);
						}
					}
				}
				if (actcode == 26) {
					if (time > 7000) {
                    	actcode += 1;
                    	manager.boostreset(2, 2);
                	}
				}
				// Player 2's trigger is cleared here as well, after the stage checks.
				if (manager.triggernum2 != 0) {
					manager.resetaction(2);
				}
            }
        }
        // The CPU acts only offline, for player 2, once manager.cooltime[1] has reached 0, while
        // both sides are alive, after the game has started and before it has finished.
        if (offline == true) {
            if (manager.cooltime[1] <= 0) {
                if (playernumber.player == 2) {
                    if (manager.firsthp[0] > 0) {
                        if (manager.secondhp[0] > 0) {
                            if (manager.gamestarttime >= 0) {
                                if (manager.gamefinishtime <= 0) {
									// The wait counts down only while all the conditions above
									// hold. Returning early skips every CPU choice for this frame.
									if (cpuwaittime > 0) {
										cpuwaittime -= Time.deltaTime;
										return;
									}
                                    // When the boost is at least 4 and MP is below 70, the CPU
                                    // prefers tsubamegaeri if reserve 1 is alive with job 0 or 2.
                                    // Otherwise it changes directly to reserve 2 if that reserve
                                    // meets the same test.
                                    if (manager.secondboost >= 4 && manager.secondmp[0] < 70) {
                                        if (manager.secondhp[1] > 0) {
                                            if (manager.secondjob[1] == 0 || manager.secondjob[1] == 2) {
                                                secontroller.PlayOneShot(jumpreadyse);
												cpuwaittime = cpuwaittimedef;
                                                // The CPU path has no trigger code, so it sets the
                                                // action start time itself and reports the skill and
                                                // the boost use to the manager directly.
                                                manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                                                animator.SetTrigger("tsubamegaeritrigger");
                                                actcode = 10;
                                                coolset(2,3750);
                                                manager.callskill(2, 2, 1, 0);
                                                manager.boostactivate(2, 0);
												DOVirtual.DelayedCall(0.75f, () => {
													secontroller.PlayOneShot(jumpse);
												});
                                                return;
                                            }
                                        }
                                        if (manager.secondhp[2] > 0) {
                                            if (manager.secondjob[2] == 0 || manager.secondjob[2] == 2) {
                                                cpuchangecall(2);
												cpuwaittime = cpuwaittimedef;
                                                return;
                                            }
                                        }
                                    }
                                    // When the active HP is below 100, at least two lives remain
                                    // and status 13 is absent, the CPU switches to the first
                                    // reserve whose HP is above 200. Reserve 1 is checked first.
                                    if (manager.secondhp[0] < 100) {
                                        if (manager.secondlife >= 2) {
                                            if (manager.statuscheck(2, 13, "", false) == false) {
                                                if (manager.secondhp[1] > 200) {
                                                    cpuchangecall(1);
													cpuwaittime = cpuwaittimedef;
                                                    return;
                                                }
                                                if (manager.secondhp[2] > 200) {
                                                    cpuchangecall(2);
													cpuwaittime = cpuwaittimedef;
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    // Next in priority, the CPU refreshes fufutsunoki whenever
                                    // status 6 is missing. If it is present, the CPU uses the 50
                                    // MP charge when the boost is 3 or less. Only otherwise does
                                    // it pick at random.
                                    if (manager.statuscheck(2, 6, "富湧の気", false) == false) {
                                        secontroller.PlayOneShot(chargese);
										cpuwaittime = cpuwaittimedef;
                                        manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                                        animator.SetTrigger("fufutsunokitrigger");
                                        actcode = 6;
                                        coolset(2,4500);
                                        manager.callskill(2, 1, 1, manager.secondboost);
                                        manager.boostactivate(2, manager.secondboost);
                                    }
                                    else if (manager.secondmp[0] >= 50 && manager.secondboost <= 3) {
                                        secontroller.PlayOneShot(swordswingse);
										cpuwaittime = cpuwaittimedef;
                                        manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                                        animator.SetTrigger("bchargetrigger");
                                        actcode = 15;
                                        coolset(2,3500);
                                        mpcall(50, 2);
                                        manager.callskill(2, 0, 2, 0);
                                        manager.boostactivate(2, 0);
                                    }
                                    else {
                                        // The upper bound is excluded, so the roll is 1 to 3. If
                                        // the rolled skill's condition fails, nothing starts and
                                        // cpuwaittime stays at or below zero, so the CPU rolls
                                        // again on the next frame.
                                        switch (Random.Range(1,4)) {
                                            case 1:
                                                if (manager.secondmp[0] >= 70) {
                                                    if (manager.statuscheck(2, 8, "常湧の気", false) == false) {
                                                        secontroller.PlayOneShot(chargese);
														cpuwaittime = cpuwaittimedef;
                                                        manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                                                        animator.SetTrigger("joufutsunokitrigger");
                                                        actcode = 20;
                                                        coolset(2,3500);
                                                        mpcall(70, 2);
                                                        manager.callskill(2, 1, 2, manager.secondboost);
                                                        manager.boostactivate(2, manager.secondboost);
                                                    }
                                                }
                                                break;
                                            case 2:
                                                if (manager.secondmp[0] >= 90) {
                                                    secontroller.PlayOneShot(movese);
													cpuwaittime = cpuwaittimedef;
                                                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                                                    animator.SetTrigger("raikorokudendaigyokugekitrigger");
                                                    actcode = 25;
                                                    coolset(2,7000);
                                                    mpcall(90, 2);
                                                    manager.callskill(2, 2, 2, manager.secondboost);
                                                    manager.boostactivate(2, manager.secondboost);
													DOVirtual.DelayedCall(1.2f, () => {
														secontroller.PlayOneShot(wadaikose);
													});
													DOVirtual.DelayedCall(1.5f, () => {
														secontroller.PlayOneShot(boomerangse);
													});
                                                }
                                                break;
                                            case 3:
                                                // Shidenzan is used by the CPU only at boost 5 or
                                                // more. The boost is then passed to callskill and
                                                // boostactivate.
                                                if (manager.secondboost >= 5) {
                                                    secontroller.PlayOneShot(boomerangse);
													cpuwaittime = cpuwaittimedef;
                                                    manager.secondactionstarttime = PhotonNetwork.ServerTimestamp;
                                                    animator.SetTrigger("shidenzantrigger");
                                                    actcode = 1;
                                                    coolset(2,5500);
                                                    manager.callskill(2, 0, 1, manager.secondboost);
                                                    manager.boostactivate(2, manager.secondboost);
                                                }
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// player is 1 or 2 and maps to index 0 or 1. The value is in the same milliseconds that Update
    /// compares against.
    /// </summary>
    public void coolset(int player, int cooltime) {
        manager.cooltime[player - 1] = cooltime;
    }

    /// <summary>
    /// The damage is sent when it hits the other side, or when it is self damage aimed at this
    /// client's own side. Only non-self damage is scaled by the local player's boost. For example,
    /// rate 40 with boost 2 gives 80.
    /// </summary>
    public void attackcall(int rate, int target, int attack1magic2 = 1, int originalatk = 0, int originaldamage = 0, bool selfdamage = false, string originaltype = "attack", bool defbreak = false) {
        if (target != manager.yournumber && selfdamage == false || target == manager.yournumber && selfdamage != false) {
            if (selfdamage == false) {
                manager.attackcall(rate * (manager.boostget(manager.yournumber) + 2) / 2, target, attack1magic2, originalatk, originaldamage, originaltype,defbreak);
            }
            else {
                manager.attackcall(rate, target, attack1magic2, originalatk, originaldamage, originaltype,defbreak);
            }
        }
        else {
            // In the remaining cases, an offline game still applies the hit, scaled by player 2's
            // boost. The hit uses the default extra arguments instead of those passed in.
            if (menucontroller.getoffline() == true) {
                manager.attackcall(rate * (manager.boostget(2) + 2) / 2, target, attack1magic2, 0, 0, "attack",false);
            }
        }
    }

    public void mpcall (int use, int target) {
        manager.mpuse(use, target);
    }

    public void boostreset(int place, int atk1mpw2def3) {
        manager.boostresetcall(place, atk1mpw2def3);
    }

    /// <summary>
    /// A CPU change is always for side 2. It is a pre-change now, with the change time of 1000 and
    /// the chosen reserve number left in the manager for it to finish.
    /// </summary>
    public void cpuchangecall(int number) {
        manager.prechangetrigger(2,number,false);
        manager.changetimecpu = 1000;
        manager.changenumcpu = number;
    }


}
