// Stands in for Photon Chat's ChatAppSettings and the Chat demo's ChatGui (the channel view of the demo UI).
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

namespace Photon.Chat
{
    // Settings a chat client connects with (filled from PUN's AppSettings by GetChatSettings).
    public class ChatAppSettings
    {
        public string AppIdChat;
        public string AppVersion;
        public string FixedRegion;
        public string Server;
        public ushort Port;
        public ConnectionProtocol Protocol;
        public bool EnableProtocolFallback;
        public DebugLevel NetworkLogging;
    }
}

namespace Photon.Chat.Demo
{
    // The demo's chat window, reduced to its channel view: no chat client, so a channel has no
    // messages and the view shows the selected channel's name.
    public class ChatGui : MonoBehaviour
    {
        public Text CurrentChannelText;

        public void ShowChannel(string channelName)
        {
            if (string.IsNullOrEmpty(channelName)) return;
            if (CurrentChannelText != null) CurrentChannelText.text = channelName;
        }
    }
}
