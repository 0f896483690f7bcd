/*
 * When the owner left-clicks, computes the world-space angle from this object to the mouse and
 * sends it with a bullet id to all clients. Each client then spawns its own local bullet.
 */
using Photon.Pun;
using UnityEngine;

public class firebulletcontroller : MonoBehaviourPunCallbacks
{
    [SerializeField]
    bulletcontroller bulletprefab;

    int nextbulletid = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (base.photonView.IsMine && Input.GetMouseButtonDown(0))
        {
            Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x);
            // The counter advances only on the owner; paired with the owner's actor number, the id
            // matches the same bullet on every client.
            base.photonView.RPC("firebullet", RpcTarget.All, nextbulletid++, angle);
        }
    }

    [PunRPC]
    void firebullet(int id, float angle)
    {
        bulletcontroller bullet = Instantiate(bulletprefab);
        // Every client passes the same owner number and angle, but the origin is each client's own
        // copy of this object's position.
        bullet.init(id, base.photonView.OwnerActorNr , transform.position, angle);
    }

}
