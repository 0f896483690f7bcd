/*
 * Sets the attached TextMeshPro text once at start to the owner's nickname followed by the actor
 * number, e.g. "Player(2)".
 */
using Photon.Pun;
using UnityEngine;
using TMPro;

public class avaternamedisplay : MonoBehaviourPunCallbacks
{
    void Start()
    {
        this.GetComponent<TextMeshPro>().text = string.Format("{0}({1})",photonView.Owner.NickName,photonView.OwnerActorNr);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
