using UnityEngine;
using Photon.Pun;

/// <summary>
/// Only holds a player index, 1 by default.
/// </summary>
public class playernumber : MonoBehaviourPunCallbacks
{
    public int player=1;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
