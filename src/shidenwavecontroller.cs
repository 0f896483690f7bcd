/*
 * Moves a wave along its local x axis at 30 units per second, but only after targetset arms it.
 * Until then actcount is -3 and Update does nothing. When the wave passes x > 5 for target 2 or x
 * < -5 for target 1, it spawns the particle and asks the camera's gamemanager for an attack. The
 * attack is skipped when the target is the local player's number, unless the game is offline, and
 * the wave then destroys itself.
 */
using Photon.Pun;
using UnityEngine;
using DG.Tweening;

public class shidenwavecontroller : MonoBehaviourPunCallbacks
{
    public int attackrate = 30;

    float speedy = 3.0f;
    public int atk;
    public int starttime;
    private int actcount = -3;

    public int target;

    public GameObject particle;

    private float speeddowny;
    Vector3 targetpos;

    public void targetset(int target, int atk, int starttime)
    {
        // Setting 0 arms the movement and boundary checks in Update.
        actcount = 0;
        this.atk = atk;
        this.starttime = starttime;
        this.target = target;
        GetComponent<SpriteRenderer>().DOFade(1f, 0.1f).SetEase(Ease.Linear);
    }

    void Start()
    {
        
    }

    void Update()
    {
        int now = PhotonNetwork.ServerTimestamp;
        int start = starttime;
        if (actcount == 0)
        {
            transform.Translate(new Vector3(30.0f * Time.deltaTime, 0));
        }
        if (actcount == 0)
        {
            if (transform.position.x > 5 && target == 2 || transform.position.x < -5 && target == 1)
            {
                // Moving actcount to 1 stops further movement and checks, so the hit runs only
                // once.
                actcount++;

                var par = Instantiate(particle);
                par.transform.position = transform.position;

                var gm = GameObject.Find("Main Camera").GetComponent<gamemanager>();

                if (target != gm.yournumber||menucontroller.getoffline())
                {
                    gm.attackcall(attackrate,target,2,atk,0,"attack",false);
                }

                Destroy(this.gameObject);

            }
        }
    }
}
