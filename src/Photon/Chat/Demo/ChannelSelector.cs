/*
 * Clickable chat channel entry: SetChannel stores the name and shows it in a child Text, and a
 * click asks the scene's ChatGui to show that channel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Photon.Chat.Demo
{
    public class ChannelSelector : MonoBehaviour, IPointerClickHandler
    {
        public string Channel;
        public void SetChannel(string channel)
        {
            Channel = channel;
            GetComponentInChildren<Text>().text = Channel;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            FindObjectOfType<ChatGui>().ShowChannel(Channel);
        }
    }
}
