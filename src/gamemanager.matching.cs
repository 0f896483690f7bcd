/*
 * Runs Photon matchmaking for a two-player battle and provides small status queries used during
 * the match. matching() only starts the connection, and the rest of the flow happens in Photon
 * callbacks: OnConnectedToMaster joins a random room online or creates its own room offline, and a
 * failed random join falls back to creating a room. OnJoinedRoom turns master-client status into
 * player slot 1 or 2, broadcasts that player's stats and spawn through buffered RPCs, places the
 * UI and plays the command board intro. OnPlayerLeftRoom ends an unfinished match by zeroing the
 * departed side's hp and life into the static result fields and collapsing the command UI. The
 * remaining helpers scan per-player arrays of 10 slots or forward a status change to every client
 * by RPC.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using DG.Tweening;

public partial class gamemanager : MonoBehaviourPunCallbacks
{

   /// <summary>
   /// Only opens the connection; nothing else happens until Photon calls OnConnectedToMaster.
   /// </summary>
   public void matching()
   {
        PhotonNetwork.ConnectUsingSettings();
   }

    public override void OnConnectedToMaster()
    {
        // Online play looks for any open room, while offline play always makes a fresh room, which
        // OnJoinedRoom then closes.
        if (menucontroller.getoffline() == false)
        {
            PhotonNetwork.JoinRandomRoom();
        }
        else
        {
            var roomOptions = new RoomOptions();
            roomOptions.MaxPlayers = 2;
            // A null name lets the server generate the room name; the two-player cap is what the
            // room-full check in OnJoinedRoom compares against.
            PhotonNetwork.CreateRoom(null, roomOptions);

        }

    }



    /// <summary>
    /// Reached when no open room could be joined; creating one makes this client the master, so it
    /// becomes player 1 and waits for an opponent.
    /// </summary>
    public override void OnJoinRandomFailed(short returnCode, string message)
    {

        var roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = 2;
        PhotonNetwork.CreateRoom(null, roomOptions);
    }

    public override void OnJoinedRoom()
    {
        // Whoever created the room is master and takes slot 1, and the joiner takes slot 2.
        // Buffered RPCs are replayed to clients that join later, so player 2 still receives player
        // 1's stats, spawn and start time.
        if (PhotonNetwork.IsMasterClient)
        {
            yournumber = 1;

            // The argument order must match statusload's parameter list, and the first argument is
            // the slot number. League points default to 0 when PlayerPrefs has no saved value.
            photonView.RPC(nameof(statusload), RpcTarget.AllBuffered, 1, menucontroller.getcharanum(), menucontroller.gethp(), menucontroller.getmp(), menucontroller.getatk(), menucontroller.getdef(), menucontroller.getmpw(), menucontroller.getbsp(), menucontroller.getneedmp(), menucontroller.getcharaname(), menucontroller.getyourname(), menucontroller.getjob(), PlayerPrefs.GetInt("LEAGUEPOINT", 0), menucontroller.getattackname(), menucontroller.getmagicname());

            photonView.RPC(nameof(spawncharacter), RpcTarget.AllBuffered, 1, firstcharanumber[0]);

            subwindow.transform.localPosition = new Vector3(-550, -15, 0);
            commandboardparent.transform.position = new Vector3(-6.2f, 1.5f, 0);

            // Only the master reads the server timestamp, and the buffered RPC makes both clients
            // share that one start time.
            currenttime = PhotonNetwork.ServerTimestamp;

            photonView.RPC(nameof(matchstarttimeset), RpcTarget.AllBuffered, currenttime);

            yournumberstatic = 1;

            // An offline room is closed right away so that no stranger can join it.
            if (menucontroller.getoffline() == true)
            {
                PhotonNetwork.CurrentRoom.IsOpen = false;
            }
        }
        else
        {
            // Mirrors the master branch with slot 2, secondcharanumber and right-side UI
            // positions; there is no start-time RPC here because player 1's buffered one is
            // replayed to this client.
            yournumber = 2;

            photonView.RPC(nameof(statusload), RpcTarget.AllBuffered, 2, menucontroller.getcharanum(), menucontroller.gethp(), menucontroller.getmp(), menucontroller.getatk(), menucontroller.getdef(), menucontroller.getmpw(), menucontroller.getbsp(), menucontroller.getneedmp(), menucontroller.getcharaname(), menucontroller.getyourname(), menucontroller.getjob(), PlayerPrefs.GetInt("LEAGUEPOINT", 0), menucontroller.getattackname(), menucontroller.getmagicname());

            photonView.RPC(nameof(spawncharacter), RpcTarget.AllBuffered, 2, secondcharanumber[0]);

            subwindow.transform.localPosition = new Vector3(150, -15, 0);
            commandboardparent.transform.position = new Vector3(2.8f, 1.5f, 0);

            yournumberstatic = 2;
        }



        // Hiding is done by moving the window far off-screen to x 100000 rather than deactivating
        // it. This must run after the slot branch, which has just set its position.
        if (menucontroller.getsubwindow() == false)
        {
            subwindow.transform.localPosition = new Vector3(100000, -15, 0);
        }
        // With MaxPlayers 2, this closes the room on the second player's join; for the first
        // player the count is still 1.
        if (PhotonNetwork.CurrentRoom.MaxPlayers == PhotonNetwork.CurrentRoom.PlayerCount)
        {
            PhotonNetwork.CurrentRoom.IsOpen = false;
        }

        // Killing the previous sequence stops an earlier intro from fighting this one over the
        // same transforms.
        sequence.Kill();
        // Two phases. At 0 s the four commands move outward (for example, command 0 to y 75 over
        // 0.14 s) while the board and arrow spin a full turn in opposite directions and grow. At
        // 0.14 s the commands ease back to 45, -55, 65 and -65, giving an overshoot-and-settle
        // effect.
        sequence = DOTween.Sequence()
       .InsertCallback(0.0f, () =>
       {
           commands[0].transform.DOLocalMoveY(75f, 0.14f);
           commands[1].transform.DOLocalMoveY(-85f, 0.14f);
           commands[2].transform.DOLocalMoveX(130f, 0.14f);

           commands[3].transform.DOLocalMoveX(-130f, 0.14f);
           commandboard.transform.DORotate(new Vector3(0.0f, 0.0f, 360f), 0.24f, RotateMode.FastBeyond360);
           commandarrow.transform.DORotate(new Vector3(0.0f, 0.0f, -360f), 0.24f, RotateMode.FastBeyond360);

           // The scramble mode reveals each label through random characters over 0.24 s, while its
           // colour tweens to the fixed RGB value on the next call.
           commandtexts[0].GetComponent<Text>().DOText("ATTACK", 0.24f, true, ScrambleMode.All, null)
           .SetEase(Ease.Linear);
           commandtexts[0].GetComponent<Text>().DOColor(new Color(1f, 0.05f, 0.0f, 1f), 0.24f)
           .SetEase(Ease.Linear);

           commandtexts[1].GetComponent<Text>().DOText("CHANGE", 0.24f, true, ScrambleMode.All, null)
           .SetEase(Ease.Linear);
           commandtexts[1].GetComponent<Text>().DOColor(new Color(0.8745098f, 1f, 0.0f, 1f), 0.24f)
           .SetEase(Ease.Linear);

           commandtexts[2].GetComponent<Text>().DOText("MAGIC", 0.24f, true, ScrambleMode.All, null)
           .SetEase(Ease.Linear);
           commandtexts[2].GetComponent<Text>().DOColor(new Color(0.8773585f, 0.0f, 0.8063734f, 1f), 0.24f)
           .SetEase(Ease.Linear);

           commandtexts[3].GetComponent<Text>().DOText("GUARD", 0.24f, true, ScrambleMode.All, null)
           .SetEase(Ease.Linear);
           commandtexts[3].GetComponent<Text>().DOColor(new Color(0.0f, 0.5796201f, 0.8784314f, 1f), 0.24f)
           .SetEase(Ease.Linear);

           commandboard.transform.DOScale(new Vector3(0.4f, 0.4f, 1f), 0.24f);
           commandarrow.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.24f);

           for (int i = 0; i < 4; i++)
           {
               commands[i].transform.DOScale(new Vector3(1f, 1f, 1f), 0.24f);
           }

       })
       .InsertCallback(0.14f, () =>
       {
           // The canvas sorting order is raised when the second phase starts.
           commandcanvas.GetComponent<Canvas>().sortingOrder = 60;


           commands[0].transform.DOLocalMoveY(45f, 0.1f).SetEase(Ease.InSine);
           commands[1].transform.DOLocalMoveY(-55f, 0.1f).SetEase(Ease.InSine);
           commands[2].transform.DOLocalMoveX(65f, 0.1f).SetEase(Ease.InSine);

           commands[3].transform.DOLocalMoveX(-65f, 0.1f).SetEase(Ease.InSine);
       });


    }

    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
       // A negative gamefinishtime means the match has not ended yet. Both branches set it to
       // 7000, so a second leave event, or one after a normal finish, does nothing.
       if(gamefinishtime < 0)
        {
         enemycuttext.GetComponent<Text>().DOText("対戦相手が切断しました", 1.0f, true, ScrambleMode.All, null);
    
            // As player 2, the departed side is player 1. Its three hp entries and its life count
            // go to zero, while player 2's live values are copied into the statics.
            if (yournumber == 2)
            {
                secontroller.PlayOneShot(movese);

                firsthpstatic[0] = 0;

                firsthpstatic[1] = 0;

                firsthpstatic[2] = 0;

            firstmaxhpstatic = firstmaxhp;
            firstcharanamestatic = firstcharaname;                
            firstcharanumstatic = firstcharanumber;

            firstlifestatic = 0;
            secondlifestatic = secondlife;

            // The copy length comes from secondhpstatic, so secondhp must be at least that long.
            // The other branch uses firsthp.Length, so there firsthpstatic must be at least as
            // long as firsthp.
            System.Array.Copy(secondhp, secondhpstatic, secondhpstatic.Length);

            secondmaxhpstatic = secondmaxhp;
            secondcharanamestatic = secondcharaname;
            secondcharanumstatic = secondcharanumber;

            gamefinishtime = 7000;

            // Collapses every command control to zero scale over 0.24 s: the board, the four
            // commands, the three skill commands and both change windows.
            commandboard.transform.DOScale(new Vector3(0.0f, 0.0f,1f), 0.24f).SetEase(Ease.Linear);
            commandboard.transform.DORotate(new Vector3(0.0f, 0.0f, 45f), 0.1f).SetEase(Ease.InSine);
            commandarrow.transform.DORotate(new Vector3(0.0f, 0.0f, -180f), 0.1f).SetEase(Ease.InSine);

            for (int i = 0; i < 4; i++)
            {
                commands[i].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f)
                .SetEase(Ease.InSine);
            }

            for (int i = 0; i < 3; i++)
            {
                skillcommands[i].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f);
            }

            changewindow[0].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f)
            .SetEase(Ease.InSine);
            changewindow[1].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f)
            .SetEase(Ease.InSine);

            // Runs 0.1 s later, when the first 0.1 s rotations have finished, to chain a second
            // spin of the board and arrow.
            DOVirtual.DelayedCall(0.1f, () =>
            {
                commandboard.transform.DORotate(new Vector3(0.0f, 0.0f, 90f), 0.12f, RotateMode.FastBeyond360);
                commandarrow.transform.DORotate(new Vector3(0.0f, 0.0f, -360f), 0.12f, RotateMode.FastBeyond360);
            });

            // The game-set canvas tilts to +10° and then +20° here, while the player 1 branch
            // tilts it to -10° and -20°.
            gamesetcanvas.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 10f), 0.75f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                gamesetcanvas.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 20f), 0.75f).SetEase(Ease.InExpo);
            });

            // Only the departed player's kill time and cooldown entry are set; the other branch
            // sets secondkilltime and cooltime[1] instead.
            firstkilltime = 5300;

            cooltime[0] = 99999999;

           

           }
            else
            {
                // Covers every yournumber other than 2, so player 1 remains and player 2's hp and
                // life are the ones zeroed.
                secontroller.PlayOneShot(movese);

                gamefinishtime = 7000;

            System.Array.Copy(firsthp, firsthpstatic, firsthp.Length);
            firstmaxhpstatic = firstmaxhp;
            firstcharanamestatic = firstcharaname;
            firstcharanumstatic = firstcharanumber;
            firstlifestatic = firstlife;
            secondlifestatic = 0;

                secondhpstatic[0] = 0;

                secondhpstatic[1] = 0;

                secondhpstatic[2] = 0;
            secondmaxhpstatic = secondmaxhp;
            secondcharanamestatic = secondcharaname;
            secondcharanumstatic = secondcharanumber;

            commandboard.transform.DOScale(new Vector3(0.0f, 0.0f, 1f), 0.24f).SetEase(Ease.Linear);
            commandboard.transform.DORotate(new Vector3(0.0f, 0.0f, 45f), 0.1f).SetEase(Ease.InSine);
            commandarrow.transform.DORotate(new Vector3(0.0f, 0.0f, -180f), 0.1f).SetEase(Ease.InSine);

            for (int i = 0; i < 4; i++)
            {
                commands[i].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f)
                .SetEase(Ease.InSine);
            }

            for (int i = 0; i < 3; i++)
            {
                skillcommands[i].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f);
            }

            changewindow[0].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f)
            .SetEase(Ease.InSine);
            changewindow[1].transform.DOScale(new Vector3(0f, 0f, 1f), 0.24f)
            .SetEase(Ease.InSine);

            DOVirtual.DelayedCall(0.1f, () =>
            {
                commandboard.transform.DORotate(new Vector3(0.0f, 0.0f, 90f), 0.12f, RotateMode.FastBeyond360);
                commandarrow.transform.DORotate(new Vector3(0.0f, 0.0f, -360f), 0.12f, RotateMode.FastBeyond360);
            });

            gamesetcanvas.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, -10f), 0.75f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                gamesetcanvas.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, -20f), 0.75f).SetEase(Ease.InExpo);
            });

            secondkilltime = 5300;

            cooltime[1] = 99999999;
            }

    
            

        }
    }

    /// <summary>
    /// Clears the trigger counter of player 1 or 2; any other value changes nothing.
    /// </summary>
    public void resetaction(int resetplayer)
    {
        if(resetplayer ==1)
        {
            triggernum1 = 0;

        }
        if(resetplayer == 2)
        {
            triggernum2 = 0;

        }

    }

    /// <summary>
    /// Returns true if any of the 10 cool-boost slots of the given player holds a positive time.
    /// Any place other than 1 or 2 matches neither branch and returns false.
    /// </summary>
    public bool coolboostcheck(int place)
    {
        bool hit = false;

        for (int i = 0; i < 10; i++)
        {
            if (place == 1)
            {
                if (firstcoolboosttime[i] > 0)
                {
                    hit = true;
                }
            }
            else if (place == 2)
            {
                if (secondcoolboosttime[i] > 0)
                {
                    hit = true;
                }
            }
        }

        return hit;

    }


   

    /// <summary>
    /// For each of the 10 slots, chooses a name array from statuskind and place (any place but 1
    /// reads the second player's arrays). isminus switches to the "down" array for kinds 1, 2, 3
    /// and 6, and the loop reports whether any slot name equals checkname. For example,
    /// statuscheck(2, 3, "X", true) scans seconddefdownname[0..9]. Kind 13 ignores checkname and
    /// tests the shield values, and unlisted kinds never set a name.
    /// </summary>
    public bool statuscheck(int place, int statuskind, string checkname, bool isminus = false)
    {
        bool hit = false;



        // Starts empty, so kinds that never assign it cannot produce a name match.
        string searchname="";

        for (int i = 0; i < 10; i++)
        {
            switch (statuskind)
            {
                // Kind 1 reads the atk name arrays, kind 2 the mpw arrays, kind 3 the def arrays
                // and kind 6 the bsp arrays.
                case 1:
                {
                    if (place == 1)
                    {
                        searchname = firstatkupname[i];

                        if (isminus == true)
                        {
                            searchname = firstatkdownname[i];
                        }
                    }
                    else
                    {
                        searchname = secondatkupname[i];

                        if (isminus == true)
                        {
                            searchname = secondatkdownname[i];
                        }
                    }
                    }

                    break;

                case 2:
                    {
                        if (place == 1)
                        {
                            searchname = firstmpwupname[i];

                            if (isminus == true)
                            {
                                searchname = firstmpwdownname[i];
                            }
                        }
                        else
                        {
                            searchname = secondmpwupname[i];

                            if (isminus == true)
                            {
                                searchname = secondmpwdownname[i];
                            }
                        }
                    }

                    break;

                case 3:
                    {
                        if (place == 1)
                        {
                            searchname = firstdefupname[i];
                            if (isminus == true)
                            {
                                searchname = firstdefdownname[i];
                            }
                        }
                        else
                        {
                            searchname = seconddefupname[i];

                            if (isminus == true)
                            {
                                searchname = seconddefdownname[i];
                            }
                        }
                    }

                    break;



                case 6:
                    {
                        if (place == 1)
                        {
                            searchname = firstbspupname[i];

                            if (isminus == true)
                            {
                                searchname = firstbspdownname[i];
                            }
                        }
                        else
                        {
                            searchname = secondbspupname[i];

                            if (isminus == true)
                            {
                                searchname = secondbspdownname[i];
                            }
                        }

                    }

                    break;

                // Kind 8 has no "down" array, so isminus is not read here.
                case 8:
                    {
                        if (place == 1)
                        {
                                searchname = firstcoolboostname[i];

                        }
                        else
                        {
                                searchname = secondcoolboostname[i];
                        }
                    }

                    break;



                // Sets hit when any damage-shield slot of the player is above zero. searchname is
                // left untouched here, so the name test below can match only an empty string, and
                // that test excludes one.
                case 13:
                    {
                        if (place == 1)
                        {
                            if (firstdamageshield[i] > 0)
                            {
                                hit = true;

                            }
                        }
                        else
                        {
                            if (seconddamageshield[i] > 0)
                            {
                                hit = true;

                            }
                        }
                    }

                    break;

                // Kind 14 reads the mahiname arrays.
                case 14:
                    {
                        if (place == 1)
                        {
                            searchname = firstmahiname[i];
                            if (isminus == true)
                            {
                                searchname = firstmahiname[i];
                            }
                        }
                        else
                        {
                            searchname = secondmahiname[i];

                            if (isminus == true)
                            {
                                searchname = secondmahiname[i];
                            }
                        }
                    }

                    break;



            }

            // Runs after the switch on every slot and only ever sets hit, so one match anywhere
            // makes the result true. An empty checkname never matches.
            if (searchname == checkname && checkname != "")
            {
                hit = true;

            }


        }


        return hit;


    }


    /// <summary>
    /// Forwards a status change to every client through the statuschange RPC. The extra
    /// suddendeathmulti argument carries this client's current value.
    /// </summary>
    public void statuscall(Vector3 particlepos,　int place,　int rate, int statuskind, int time, string skillname, int span = 0)
    {
        // Online, a client sends only when the target place is not its own slot. Offline, it
        // always sends.
        if (yournumber != place || menucontroller.getoffline() == true)
        {
         
            // AllViaServer routes the call through the server to every client, including the
            // sender, so all clients apply status changes in the same order.
            photonView.RPC(nameof(statuschange), RpcTarget.AllViaServer, particlepos, place, rate, statuskind, time, skillname, span, suddendeathmulti);
        }


    }


}
