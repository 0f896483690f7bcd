// Stands in for Photon Chat's ChatAppSettings and the Chat demo's ChatGui (the channel view of the demo UI).
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

namespace Photon.Chat
{
    // Settings a chat client connects with (filled from PUN's AppSettings by GetChatSettings).
    public class ChatAppSettings
    {
    }
}

namespace Photon.Chat.Demo
{
    // The demo's chat window, reduced to its channel view: no chat client, so a channel has no
    // messages and the view shows the selected channel's name.
    public class ChatGui : MonoBehaviour
    {

        public void ShowChannel(string channelName)
        {
            if (string.IsNullOrEmpty(channelName)) return;
            selectedChannelName = channelName;
            if (CurrentChannelText != null) CurrentChannelText.text = channelName;
        }
    }
}
