/*
 * Checks AudioManager and PlayMusic in a fresh scene per test. Manager sets the private sounds
 * array before the first Step, so Awake finds it when it runs there. Parallel runs are turned off
 * because the engine's scene, time and input are static and shared by all tests.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AudioTests
{
    static AudioManager Manager(params Sound[] sounds)
    {
        Engine.NewScene();
        var manager = new GameObject("AudioManager").AddComponent<AudioManager>();
        Program.SetField(manager, "sounds", sounds);
        return manager;
    }

    [Fact]
    public void AwakeMakesOneSourcePerSoundAndPlayAndPauseTheFirstByName()
    {
        var (clip, output) = (new AudioClip(), new UnityEngine.Audio.AudioMixerGroup());
        // Two sounds share the name music; the asserts expect the first one's settings and its
        // source alone to play, while the second source, index 1, stays paused.
        var manager = Manager(new Sound { name = "music", clip = clip, volume = 0.5f, loop = true, output = output }, new Sound { name = "music", playOnAwake = true }, new Sound { name = "effect" });
        Engine.Step(1f / 60);

        AudioSource music = manager.GetAudioSource("music");
        Assert.Equal(3, manager.GetComponentsInChildren<AudioSource>().Length);
        Assert.Equal((clip, 0.5f, true, output, false), (music.clip, music.volume, music.loop, music.outputAudioMixerGroup, music.playOnAwake));
        manager.Play("music");
        Assert.True(music.isPlaying);
        Assert.False(manager.GetComponentsInChildren<AudioSource>()[1].isPlaying);
        manager.Pause("music");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void UnknownNameWarnsOrGivesNull()
    {
        var manager = Manager(new Sound { name = "music" });
        Engine.Step(1f / 60);
        string output = JobTests.Output(() =>
        {
            manager.Play("drums");
            manager.Pause("drums");
        });

        // Each miss prints one line, and carriage returns are dropped so the check also holds with
        // Windows line endings.
        Assert.Equal("Sound: drums not found!\nSound: drums not found!\n", output.Replace("\r", ""));
        Assert.Null(manager.GetAudioSource("drums"));
    }

    [Fact]
    public void PlayMusicStartsTheThreeTracks()
    {
        var manager = Manager(new Sound { name = "music" }, new Sound { name = "fadeMusic" }, new Sound { name = "homeMusic" }, new Sound { name = "effect" });
        manager.gameObject.AddComponent<PlayMusic>();
        Engine.Step(1f / 60);

        Assert.All(new[] { "music", "fadeMusic", "homeMusic" }, name => Assert.True(manager.GetAudioSource(name).isPlaying));
        Assert.False(manager.GetAudioSource("effect").isPlaying);
    }
}
