/*
 * Shows a projectile that first moves to a randomised point near the middle of the screen, then
 * flies to a fixed point on the target's side and applies damage there. targetset arms it: it
 * stores the attack value, start time and target, picks the start point and the aim, and tweens
 * into place over 0.3 s. Update measures elapsed time on the Photon server clock from starttime.
 * After 1000 ms the object dashes to targetpos over 0.4 s. After 1400 ms it may send the hit to
 * gamemanager, spawns the particle and destroys itself.
 */
using DG.Tweening;
using Photon.Pun;
using UnityEngine;


public class countercontroller : MonoBehaviourPunCallbacks
{
    public int atk;
    public int starttime;
    public int target;
    Vector3 targetpos;
    /// <summary>
    /// Starting at -3 matches neither stage in Update, so nothing fires until targetset sets it to
    /// 0.
    /// </summary>
    int actcount = -3;
    public GameObject particle;
    gamemanager manager;
    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.Find("Main Camera").GetComponent<gamemanager>();
    }
    /// <summary>
    /// Target 1 aims at (-4.5, -4) from a point around x 2.5; any other value mirrors this to (4.5,
    /// -4) from around x -2.5.
    /// </summary>
    public void targetset(int target, int atk, int starttime)
    {
        actcount = 0;
        this.atk = atk;
        this.starttime = starttime;
        this.target = target;
        if (target == 1)
        {
            Vector3 first = new Vector3(2.5f + UnityEngine.Random.Range(-1f,1f), 0.5f + UnityEngine.Random.Range(-0.5f, 0.5f), 0);
            targetpos = new Vector3(-4.5f, -4f, 0);
            transform.DOMove(first, 0.3f);

            Vector3 dir = targetpos - first;
            var normalizedVec = dir.normalized;
            // Atan2 gives the heading in degrees. For example, from (2.5, 0.5) to (-4.5, -4) the
            // direction is (-7, -4.5), which is about -147 degrees.
            var angle = Mathf.Atan2(normalizedVec.y, normalizedVec.x) * Mathf.Rad2Deg;
            // Subtracting 90 turns the object's local up axis, not its right axis, toward
            // targetpos.
            transform.DORotate(new Vector3(0, 0, angle - 90), 0.3f, RotateMode.Fast);

        }
        else
        {
            Vector3 first = new Vector3(-2.5f + UnityEngine.Random.Range(-1f, 1f), 0.5f + UnityEngine.Random.Range(-0.5f, 0.5f), 0);
            targetpos = new Vector3(4.5f, -4f, 0);
            transform.DOMove(first, 0.3f);

            Vector3 dir = targetpos - first;
            var normalizedVec = dir.normalized;
            var angle = Mathf.Atan2(normalizedVec.y, normalizedVec.x) * Mathf.Rad2Deg;
            transform.DORotate(new Vector3(0, 0, angle - 90), 0.3f, RotateMode.Fast);
        }
    }
    // Update is called once per frame
    void Update()
    {
        var time = PhotonNetwork.ServerTimestamp - starttime;
        if (time > 1000 && actcount == 0)
        {
            actcount += 1;
            transform.DOMove(targetpos, 0.4f).SetEase(Ease.InSine);
        }
        if (time > 1400 && actcount == 1)
        {
            actcount += 1;
            // The attack is sent only when the target is not this client's own player number, or
            // when playing offline.
            if (target != GameObject.Find("Main Camera").GetComponent<gamemanager>().yournumber || menucontroller.getoffline())
            {
                GameObject.Find("Main Camera").GetComponent<gamemanager>().attackcall(150, target, 1, 0, atk, "counter");
            }
            GameObject part = Instantiate(particle);
            part.transform.position = transform.position;
            // The particle is positioned where the counter arrived before the counter itself is
            // destroyed.
            Destroy(gameObject);
        }

    }
}
