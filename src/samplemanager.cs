using UnityEngine;
using Photon.Pun;

public class samplemanager : MonoBehaviourPunCallbacks
{
    // Start is called before the first frame update
    void Start()
    {
        // Every client uses the same nickname.
        PhotonNetwork.NickName = "Player";
        
        //PhotonServerに接続する
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnConnectedToMaster()

    {
        // The fixed room name puts everyone who connects into the same room.
        PhotonNetwork.JoinOrCreateRoom("Room",new Photon.Realtime.RoomOptions(), Photon.Realtime.TypedLobby.Default);
    }

    public override void OnJoinedRoom()
    {
        var randompos = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-3.0f, 3.0f));
        // Spawns the avatar at random x and y, each between -3 and 3. The prefab name must match a
        // networked prefab.
        PhotonNetwork.Instantiate("testball",randompos,Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
