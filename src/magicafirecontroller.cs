/*
 * Moves a fire projectile in a jump arc toward side 1 or 2 over targettime milliseconds, spinning
 * it and growing it along the way. On arrival it spawns a particle, sends magic damage and, half
 * the time, a burning status, then destroys itself. targetset must be called after spawning,
 * because actcount stays -3 and Update does nothing until then.
 */
using UnityEngine;
using DG.Tweening;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using UnityEngine.SceneManagement;

public class magicafirecontroller : MonoBehaviourPunCallbacks
{
    public int atk;
    public int starttime;
    public int target;
    private int targettime;
    private int actcount = -3;
    private float speedy = 3f;
    private float speeddowny;
    private Vector3 targetpos;
    public GameObject particle;
    public void targetset(int target, int atk, int starttime, int targettime) {
        actcount = 0;
        this.atk = atk;
        this.starttime = starttime;
        this.target = target;
        this.targettime = targettime;
        if (target == 1) {
            // Side 1 lands at the left and any other target lands at the right.
            transform.DOJump(new Vector3(-4.5f, -4f, 0f), 6f, 1, targettime / 1000f, false).SetEase(Ease.InSine);
        }
        else {
            transform.DOJump(new Vector3(4.5f, -4f, 0f), 6f, 1, targettime / 1000f, false).SetEase(Ease.InSine);
        }
        // The scale reaches 0.13 during the first half of the flight and 0.4 during the second
        // half.
        transform.DOScale(new Vector3(0.13f, 0.13f, 1f), targettime / 2000f);
        DOVirtual.DelayedCall(targettime / 2000f, () => {
            transform
                .DOScale(new Vector3(0.4f, 0.4f, 1f), targettime / 2000f)
                .SetEase(Ease.InSine);
        });
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        int elapsedtime = PhotonNetwork.ServerTimestamp - starttime;
        if (actcount == 0) {
            if (elapsedtime <= targettime) {
                if (target == 2) {
                    // The spin speed is proportional to the milliseconds remaining, so it slows to
                    // zero at arrival. The direction depends on the target side.
                    transform.Rotate(new Vector3(0f, 0f, (targettime - elapsedtime) * Time.deltaTime / 2));
                }
                else {
                    transform.Rotate(new Vector3(0f, 0f, -(targettime - elapsedtime) * Time.deltaTime / 2));
                }
            }
        }
        if (actcount == 0) {
            if (elapsedtime >= targettime) {
                actcount += 1;
                Instantiate(particle).transform.position = transform.position;
                // Damage is sent by clients other than the target's own, or by an offline game.
                if (target != GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber || menucontroller.getoffline()) {
                    GameObject.Find("Main Camera").GetComponent<gamemanager>().attackcall(35, target, 2, atk, 0, "magic",false);
                }
                // Random.Range(1, 3) returns 1 or 2, which gives a 50% chance. The status strength
                // uses the attacker's boost, taken from side 3 - target.
                if (Random.Range(1, 3) == 1) {
                    if (target != GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber || menucontroller.getoffline()) {
                        GameObject.Find("Main Camera").GetComponent<gamemanager>().statuscall(new Vector3(0f,0f,0f), target, 12 * (GameObject.Find("Main Camera").GetComponent<gamemanager>().boostget(3 - target) + 2) / 2, 11, 22000, "バーニング３", 5000);
                    }
                }
                Destroy(this.gameObject);
            }
        }
    }
}
