/*
 * Plays sound through four AudioSources reached via the static instance set in Awake, loading
 * clips by name from Resources/Audio on every call. Effects overlap through PlayOneShot; music,
 * background and suction loop, each replacing its source's current clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource MusicM;
    public AudioSource BGM;
    public AudioSource SFXM;
    public AudioSource SuckM;
    public static SoundManager sm;
    private void Awake()
    {
        sm = this;
    }
    public static void PlaySFX(string audioFile)
    {
        sm.SFXM.PlayOneShot(LoadClip(audioFile));
    }
    public static void PlayMusic(string audioFile)
    {
        sm.MusicM.clip = LoadClip(audioFile);
        sm.MusicM.loop = true;
        sm.MusicM.Play();
    }
    public static void PlayBG(string audioFile)
    {
        sm.BGM.clip = LoadClip(audioFile);
        sm.BGM.loop = true;
        sm.BGM.Play();
    }
    public static void PlaySuck()
    {
        sm.SuckM.clip = LoadClip("Water_Collect_1");
        sm.SuckM.loop = true;
        sm.SuckM.Play();
    }
    public static void StopSuck()
    {
        sm.SuckM.Stop();
    }

    static AudioClip LoadClip(string audioFile)
    {
        // Resources.Load returns null when no clip has that name.
        return Resources.Load<AudioClip>($"Audio/{audioFile}");
    }
}
