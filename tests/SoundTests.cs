/*
 * Covers the audio and language components under the test engine's 1/60 s frames. It tests mute
 * state stored in PlayerPrefs and applied to AudioListener.volume, and queued and immediate sound
 * actions. It also tests a source that lowers its volume while listed clips play and follows
 * Time.timeScale. Language is chosen from the saved choice, the system culture or a default. Clip
 * lengths are set against frame counts so each assertion falls just before or just after a clip
 * ends.
 */
using System.Globalization;
using SmartLocalization;
using UnityEngine;
using Xunit;

/// <summary>J10 mute, J11 sounds, J12 audio that follows, J13 language.</summary>
public class SoundTests : SceneTest
{
    /// <summary>
    /// Mono 44100 Hz samples for the given length: 0.5 s gives 22050 samples, which is 30 frames at
    /// 1/60 s.
    /// </summary>
    static AudioClip Clip(float seconds)
    {
        return AudioClip.Create("Clip", (int)(44100 * seconds), 1, 44100, false);
    }

    [Fact]
    public void MuteToggleAndButtonsDriveTheListenerVolume()
    {
        // Saved before the scene is built so the toggle reads it on start, coming up on with the
        // listener silenced.
        PlayerPrefs.SetInt("Mute", 1);
        UIToggle toggle = null;
        ActionToggleMute mute = null;
        Scene(() =>
        {
            toggle = Make<UIToggle>("Toggle");
            toggle.gameObject.AddComponent<GlobalVolumeMute>();
            mute = Make<ActionToggleMute>("Mute");
            mute.buttonOn = new GameObject("On");
            mute.buttonOff = new GameObject("Off");
        });
        Assert.True(toggle.value);
        Assert.Equal(0, AudioListener.volume);
        toggle.GetComponent<GlobalVolumeMute>().UpdatePlayerPrefsFromToggle(false);
        Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
        Assert.Equal(1, AudioListener.volume);

        Frames(1);
        Assert.True(mute.buttonOn.activeSelf);
        // The action keeps its state under its own "muted" key and swaps which button object is
        // active.
        mute.Do();
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("muted"));
        Assert.False(mute.buttonOn.activeSelf);
        Assert.True(mute.buttonOff.activeSelf);
        Assert.Equal(0, AudioListener.volume);
    }

    static ActionPlaySound Sound(string name, bool queued)
    {
        ActionPlaySound action = Make<AudioSource>(name).gameObject.AddComponent<ActionPlaySound>();
        action.audioClip = Clip(0.5f);
        action.soundQueue = queued;
        return action;
    }

    [Fact]
    public void QueuedSoundsPlayOneAfterAnother()
    {
        ActionPlaySound first = null, second = null;
        Scene(() =>
        {
            first = Sound("First", true);
            first.audioSource = Make<AudioSource>("Speaker");
            second = Sound("Second", true);
        });
        Frames(1);
        // The two queued actions share one SoundQueue.
        Assert.Single(Object.FindObjectsOfType<SoundQueue>());
        first.Do();
        second.Do();
        // The queue plays the first 0.5 s clip through its Speaker source and holds the second. By
        // 32 frames in, about 0.53 s, the first has ended and the second has started.
        Frames(2);
        Assert.True(first.audioSource.isPlaying);
        Assert.False(second.audioSource.isPlaying);
        Frames(30);
        Assert.False(first.audioSource.isPlaying);
        Assert.True(second.audioSource.isPlaying);
    }

    [Fact]
    public void PlayAtOnceAndStopOnlyTheMatchingClip()
    {
        ActionPlaySound play = null;
        ActionStopSound stop = null;
        Scene(() =>
        {
            play = Sound("Sound", false);
            stop = play.gameObject.AddComponent<ActionStopSound>();
            stop.audioClip = Clip(1);
        });
        Frames(1);
        play.Do();
        Assert.True(play.audioSource.isPlaying);
        // A stop whose clip differs from the one playing leaves it running; only the matching clip
        // stops it.
        stop.Do();
        Assert.True(play.audioSource.isPlaying);
        stop.audioClip = play.audioClip;
        stop.Do();
        Assert.False(play.audioSource.isPlaying);

        // A new clip on a busy source starts from its beginning.
        play.Do();
        Frames(15);
        play.audioClip = Clip(0.5f);
        play.Do();
        // The old clip has run 15 frames when the new one starts. Twenty frames later it still
        // plays, although 35 frames is past the old 0.5 s. Fifteen more frames, 35 since the new
        // clip's start, end it.
        Frames(20);
        Assert.True(play.audioSource.isPlaying);
        Frames(15);
        Assert.False(play.audioSource.isPlaying);
    }

    [Fact]
    public void SourceIsLoweredWhileListedClipsPlayAndFollowsTimeScale()
    {
        AudioSource music = null, voice = null;
        AudioSourceCollisionDetector detector = null;
        Scene(() =>
        {
            music = Make<AudioSource>("Music");
            detector = music.gameObject.AddComponent<AudioSourceCollisionDetector>();
            music.gameObject.AddComponent<AudioSourcePitchFromTimeScale>();
            voice = Make<AudioSource>("Voice");
            voice.clip = Clip(0.5f);
            detector.collidingClips = new[] { voice.clip };
        });
        Frames(2);
        // Three frames into the listed voice clip the music sits at half volume. After 33 frames,
        // 0.55 s, the 0.5 s clip has ended and full volume returns.
        voice.Play();
        Frames(3);
        Assert.Equal(0.5f, music.volume);
        Frames(30);
        Assert.Equal(1, music.volume);

        // Pitch follows the time scale, so 0.5 gives a pitch of 0.5.
        Time.timeScale = 0.5f;
        Frames(1);
        Assert.Equal(0.5f, music.pitch);
    }

    [Fact]
    public void LanguageComesFromTheSavedChoiceElseTheSystem()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // Only en and es are supported, so fr as a culture or a code is outside that set.
        LanguageManager.Instance.SetSupportedLanguages("en", "es");
        try
        {
            // The culture is process-wide, so it is restored in finally for the tests that follow.
            CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
            ActionChangeLanguage change = null;
            Scene(() =>
            {
                Make<LanguageController>("Language");
                change = Make<ActionChangeLanguage>("Change");
            });
            Frames(1);
            Assert.Equal("es", LanguageManager.Instance.LoadedLanguage);

            change.languageCode = "fr";
            // Asking for fr leaves the saved choice at es, while en is accepted and loaded.
            change.Do();
            Assert.Equal("es", PlayerPrefs.GetString("language"));
            change.languageCode = "en";
            change.Do();
            Assert.Equal("en", LanguageManager.Instance.LoadedLanguage);

            // With en saved, a fr system culture is ignored. After PlayerPrefs is cleared, the
            // unsupported culture falls back to defaultLanguage es.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Scene(() => Make<LanguageController>("Language"));
            Frames(1);
            Assert.Equal("en", LanguageManager.Instance.LoadedLanguage);
            PlayerPrefs.DeleteAll();
            LanguageManager.Instance.defaultLanguage = "es";
            Scene(() => Make<LanguageController>("Language"));
            Frames(1);
            Assert.Equal("es", LanguageManager.Instance.LoadedLanguage);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
