// Stand-in for the Unity engine's audio (AudioClip, AudioSource): keeps play state on the frame clock, sounds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum FFTWindow { BlackmanHarris }

public sealed class AudioClip : Object
{
    internal AudioClip() { }

    public int samples { get; private set; }
    public int frequency { get; private set; }
    public float length => frequency == 0 ? 0f : (float)samples / frequency;

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        => new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
}

// Plays (isPlaying) until the clip's length has passed, or for ever when looping.
public sealed class AudioSource : Behaviour
{
    private bool m_playing;
    private float m_time;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public bool loop { get; set; }
    public bool isPlaying => m_playing;
    // Stand-in only: the clips given to PlayOneShot, oldest first.
    public List<AudioClip> oneShots { get; private set; } = new List<AudioClip>();

    public void Play()
    {
        m_time = 0f;
        m_playing = (object)clip != null;
    }

    public void Stop() => m_playing = false;
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => oneShots.Add(clip);
    // Nothing is heard, so the spectrum is silent.
    public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);

    internal override void Tick(float deltaTime)
    {
        if (!m_playing)
            return;
        m_time += deltaTime;
        if (m_time >= clip.length && loop && clip.length > 0f)
            m_time %= clip.length;
        else if (m_time >= clip.length)
            Stop();
    }
}
