// Stand-in for the MasterAudio audio package: plays nothing, only keeps what would be playing and
// what was played, so a run can read it.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static string PlayingPlaylist;
        public static string PlayingClip;
        public static List<string> PlayedSounds = new List<string>();

        public static void StartPlaylist(string playlistName)
        {
            PlayingPlaylist = playlistName;
            PlayingClip = null;
        }

        public static void TriggerPlaylistClip(string clipName)
        {
            PlayingClip = clipName;
        }

        public static void StopPlaylist()
        {
            PlayingPlaylist = null;
            PlayingClip = null;
        }

        public static void StopAllPlaylists()
        {
            StopPlaylist();
        }

        public static void PlaySound(string sType, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            PlayedSounds.Add(sType);
        }
    }
}
