// Stand-ins for the audio toolkit (a device: prints what would sound) and the ad network (shows
// nothing: prints that an interstitial would show). Not the real libraries.
using UnityEngine;

public static class AudioController
{
    public static void Play(string audio_id) { Engine.Print("sound: " + audio_id); }
    public static void PlayMusic(string audio_id) { Engine.Print("music: " + audio_id); }
    public static void StopMusic(float fade_out) { Engine.Print("music stops"); }
}

public class AdInterstitial
{
    /// <summary>Set while the player leaves the game on purpose (a share), so no ad follows.</summary>
    public static bool IsExclusion;
    public static AdInterstitial Instance { get; } = new AdInterstitial();

    public void StageSelectAdShow() { Engine.Print("ad: an interstitial would show"); }
}
