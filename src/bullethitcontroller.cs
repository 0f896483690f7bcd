/*
 * On the owning client, detects other players' bullets entering this object's 2D trigger and
 * broadcasts a hit. Every client then destroys the matching bullet, and the shooter's client adds
 * 10 to the shooter's score.
 */
using Photon.Pun;
using UnityEngine;

public class bullethitcontroller : MonoBehaviourPunCallbacks
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The IsMine check means only one client sends the RPC per hit, and the owner check makes
        // an avatar ignore its own bullets.
        if (base.photonView.IsMine && collision.TryGetComponent(out bulletcontroller bullet) && bullet.OwnerId != PhotonNetwork.LocalPlayer.ActorNumber) base.photonView.RPC("hitbullet", RpcTarget.All, bullet.Id, bullet.OwnerId);


}

    [PunRPC]
    void hitbullet(int id, int ownerid)
    {
        bulletcontroller[] bullets = FindObjectsOfType<bulletcontroller>();
        foreach (bulletcontroller bullet in bullets)
        {
            if(bullet.Equals(id,ownerid))
            {
                // Only the shooter's client runs addscore, so the 10 points are added once, not
                // once per client.
                if (ownerid == PhotonNetwork.LocalPlayer.ActorNumber) PhotonNetwork.LocalPlayer.addscore(10);
                Destroy(bullet.gameObject);
                return;
            }
        }
    }
}
