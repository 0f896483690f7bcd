/*
 * Builds the ChatAppSettings the chat client takes from the realtime AppSettings by copying the
 * app id, version, logging, protocol, fallback and port.
 */
using Photon.Realtime;

namespace Photon.Chat.Demo
{
    public static class AppSettingsExtensions
    {
        public static Photon.Chat.ChatAppSettings GetChatSettings(this AppSettings appSettings)
        {
            // FixedRegion and Server become null when best-region or the default name server is
            // set, so those values are left unset rather than copied, and Port is narrowed to
            // ushort.
            ChatAppSettings chatAppSettings = new ChatAppSettings
            {
                AppIdChat = appSettings.AppIdChat,
                AppVersion = appSettings.AppVersion,
                FixedRegion = appSettings.IsBestRegion ? null : appSettings.FixedRegion,
                NetworkLogging = appSettings.NetworkLogging,
                Protocol = appSettings.Protocol,
                EnableProtocolFallback = appSettings.EnableProtocolFallback,
                Server = appSettings.IsDefaultNameServer ? null : appSettings.Server,
                Port = (ushort)appSettings.Port
            };
            return chatAppSettings;
        }
    }
}
