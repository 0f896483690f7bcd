/*
 * About ten times a second while in a room, rebuilds a text ranking of all players. The list is
 * sorted by score from high to low, with ties ordered by ascending actor number.
 */
using System.Text;
using UnityEngine;
using TMPro;
using Photon.Pun;
using Photon.Realtime;

public class leaderboard : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI label;

    //string型の文字列オブジェクトを複数回連結するときに処理効率が低下するので
    //StringBuilder型を使用する
    StringBuilder builder;

    float elapsedtime;

    // Start is called before the first frame update
    void Start()
    {

        builder = new StringBuilder();
        elapsedtime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!PhotonNetwork.InRoom)
        {
            //ルームに入っていない時は処理しない
            return;
        }

        elapsedtime += Time.deltaTime;

        if (elapsedtime > 0.1f)
        {
            // Subtracting keeps the leftover time rather than resetting it; for example, 0.13
            // becomes 0.03.
            elapsedtime -= 0.1f;

            updatelabel();
        }
    }

    void updatelabel()
    {
        Player[] players = PhotonNetwork.PlayerList; 

        System.Array.Sort(players, (Player p1, Player p2) => {

            // Scores 30 and 10 give 10 - 30 = -20, so the player with 30 sorts first.
            int comparison = p2.getscore() - p1.getscore();

            //スコアが同点の場合はActorNumberでソートする。
            if (comparison != 0) return comparison;

            // For example, actors 2 and 5 with equal scores give -3, so actor 2 comes first.
            return p1.ActorNumber - p2.ActorNumber;
        });



        builder.Clear();
        foreach(Player player in players)
            builder.AppendLine(string.Format("{0}({1}) - {2}",player.NickName, player.ActorNumber, player.getscore()));

        label.text = builder.ToString();
    }
}
