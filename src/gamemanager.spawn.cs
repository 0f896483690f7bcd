/*
 * Two Photon RPC handlers on the game manager share its fields. The first instantiates a chosen
 * character prefab for slot 1 or 2, sets its scale and position per character index, and replaces
 * the earlier character held for that slot. The second stores an action number and the server
 * timestamp for one player.
 */
using System.Linq;
using UnityEngine;
using Photon.Pun;
using UnityEngine.SceneManagement;
using Cinemachine;
public partial class gamemanager : MonoBehaviourPunCallbacks
{
    [PunRPC]
    public void spawncharacter(int place, int charanum)
    {
        // A missing list or an out-of-range index returns before anything is instantiated.
        if (characters == null || charanum < 0 || charanum >= characters.Count())
        {
            return;
        }
        GameObject tempcharacter = Instantiate(characters[charanum]);
        tempcharacter.GetComponent<playernumber>().player = place;
        // Indexes without a case keep the prefab's own scale and position.
        switch (charanum)
        {
            case 0:
                tempcharacter.transform.localScale = new Vector3(0.34f, 0.34f, 1f);
                // Each offset mirrors the two slots around zero; here place 1 gives x = -4.5 and
                // place 2 gives x = 4.5.
                tempcharacter.transform.position = new Vector3(-13.5f+(place*9), -4.4f, 0);
                break;
            case 1:
                tempcharacter.transform.localScale = new Vector3(1f, 1f, 1f);
                tempcharacter.transform.position = new Vector3(-12+(place*8), 1f, 0);
                break;
            case 2:
                tempcharacter.transform.localScale = new Vector3(0.22f, 0.22f, 1f);
                tempcharacter.transform.position = new Vector3(-10.8f+(place*7.2f), -3.7f, 0);
                break;
            case 3:
                tempcharacter.transform.localScale = new Vector3(0.32f, 0.32f, 1f);
                tempcharacter.transform.position = new Vector3(-15+(place*10), -4.3f, 0);
                break;
            case 12:
                tempcharacter.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                tempcharacter.transform.position = new Vector3(-15 + (place * 10), -2.7f, 0);
                break;
        }
        // A place other than 1 or 2 still spawns, but no field holds the object.
        if (place == 1)
        {
            if (firstcharacter != null)
            {
                Destroy(firstcharacter);
            }
            firstcharacter = tempcharacter;
        }
        if (place == 2)
        {
            if (secondcharacter != null)
            {
                Destroy(secondcharacter);
            }
            // Negating the x scale flips slot 2 to face slot 1.
            tempcharacter.transform.localScale = new Vector3(tempcharacter.transform.localScale.x * -1f, tempcharacter.transform.localScale.y, 1f);
            secondcharacter = tempcharacter;
        }
    }
    [PunRPC]
    public void actiontrigger(int num, int playernum)
    {
        // Any playernum other than 1 is stored as player two.
        if(playernum == 1)
        {
            triggernum1 = num;
            firstactionstarttime = PhotonNetwork.ServerTimestamp;
            return;
        }
        triggernum2 = num;
        secondactionstarttime = PhotonNetwork.ServerTimestamp;
    }

}
