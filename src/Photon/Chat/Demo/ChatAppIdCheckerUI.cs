/*
 * Runs every frame, in edit mode too, and shows a red warning in Description while the Chat AppId
 * in the Photon server settings is empty. It clears the warning once an id is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

namespace Photon.Chat.Demo
{
    [ExecuteInEditMode]
    public class ChatAppIdCheckerUI : MonoBehaviour
    {
        public Text Description;
        public void Update()
        {
            if (string.IsNullOrEmpty(PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat))
            {
                // If no Description is assigned, the component writes nothing.
                if (Description != null)
                {
                    Description.text = "<Color=Red>WARNING:</Color>\nPlease setup a Chat AppId in the PhotonServerSettings file.";
                }
            }
            else
            {
                if (Description != null)
                {
                    Description.text = string.Empty;
                }
            }
        }
    }
}
