/*
 * Moves a projectile through a timed flight toward one of two fixed points, then reports a magic
 * hit to the game manager. targetset arms it and fixes the target. Update drives every later phase
 * from the shared server clock, measured against starttime. actcount records which phase has run,
 * so each one-shot step fires once.
 */
using UnityEngine;
using Photon.Pun;
using TMPro;
using Photon.Realtime;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class bulletraincontroller : MonoBehaviourPunCallbacks
{
    public int atk;
    public int starttime;
    public int target;

    private Vector3 targetpos;
    public GameObject particle;

    /// <summary>
    /// Starting below zero keeps every Update phase idle until targetset sets it to 0.
    /// </summary>
    private int actcount = -3;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void targetset(int target, int atk, int starttime)
    {
        actcount = 0;
        this.atk = atk;
        this.starttime = starttime;
        this.target = target;
        // Pushes the object 5 units along its current z facing over 1.1 seconds, easing out; for
        // example, facing 90° moves it straight up by 5.
        transform.DOMove(new Vector3(transform.position.x + 5 * Mathf.Cos(this.transform.eulerAngles.z * Mathf.Deg2Rad), transform.position.y + 5 * Mathf.Sin(this.transform.eulerAngles.z * Mathf.Deg2Rad), 0), 1.1f).SetEase(Ease.OutCubic);
        if (target == 1)
        {
            targetpos = new Vector3(-4.5f, -4, 0);
        }
        else
        {
            targetpos = new Vector3(4.5f, -4, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {
        int actualtime = PhotonNetwork.ServerTimestamp - starttime;
        if (actualtime > 1000 && actcount == 0)
        {
            // Stops any tween still running on the transform before the slow 3-second turn toward
            // targetpos begins.
            transform.DOKill();
            actcount++;
            Vector3 direction = (targetpos - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.DORotate(new Vector3(0, 0, angle), 3).SetEase(Ease.Linear);
        }
        if (actualtime > 1000 && actcount == 1)
        {
            // Drifts forward along its local x axis at 1 unit per second from 1000 ms until the
            // 4000 ms phase takes over.
            this.transform.Translate(1 * Time.deltaTime, 0, 0);

        }
        if (actualtime > 4000 && actcount == 1)
        {
            actcount++;
            Vector3 direction = (targetpos - transform.position).normalized;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.DORotate(new Vector3(0, 0, angle), 0.5f);
            transform.DOMove(targetpos, 0.5f).SetEase(Ease.InSine);
        }
        if (actualtime > 4500 && actcount == 2)
        {
            actcount++;
            // Offline the hit is always sent; online it is sent only when the target number
            // differs from the local player's number.
            if (target != GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber || menucontroller.getoffline())
            {
                GameObject.Find("Main Camera").GetComponent<gamemanager>().attackcall(70, target, 2, atk, 0, "magic", false);
            }
            Instantiate(particle).transform.position = this.transform.position;
            Destroy(this.gameObject);
        }
    }
}
