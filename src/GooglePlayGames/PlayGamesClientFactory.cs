/*
 * Chooses the Play Games client. In the Unity editor it returns a dummy client; otherwise it
 * returns a native client built on the Android client with the given configuration.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    /// <summary>
    /// Creates client implementations based on the current platform and
    /// configuration.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient(
            PlayGamesClientConfiguration config)
        {
            if (Application.isEditor)
            {
                OurUtils.Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }
            else
            {
                OurUtils.Logger.d("Creating Android IPlayGamesClient Client");
                // Every run outside the editor gets the Android-backed client, whatever the
                // platform.
                return new GooglePlayGames.Native.NativeClient(
                    config,
                    new GooglePlayGames.Android.AndroidClient());
            }
        }
    }
}
