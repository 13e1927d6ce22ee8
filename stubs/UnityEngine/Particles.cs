// Stand-in for the Unity engine's particles (legacy ParticleEmitter, ParticleSystem): counts particles on the frame clock, draws nothing.
using System.Collections.Generic;

namespace UnityEngine;

// Remaining lifetimes of live particles.
internal sealed class ParticlePool
{
    private readonly List<float> m_lives = new List<float>();
    private float m_carry;

    internal int Count => m_lives.Count;

    internal int Add(int count, float life)
    {
        for (int i = 0; i < count; i++)
            m_lives.Add(life);
        return count;
    }

    // Ages the particles, then emits rate per second (fractions carry over to later frames).
    internal int Advance(float deltaTime, float rate, float life)
    {
        for (int i = 0; i < m_lives.Count; i++)
            m_lives[i] -= deltaTime;
        m_lives.RemoveAll(l => l <= 0f);
        m_carry += rate * deltaTime;
        int count = (int)m_carry;
        m_carry -= count;
        return Add(count, life);
    }

    internal void Clear()
    {
        m_lives.Clear();
        m_carry = 0f;
    }
}

// Emits (minEmission + maxEmission) / 2 particles a second while emit is set.
public class ParticleEmitter : Component
{
    private ParticlePool m_pool = new ParticlePool();

    public ParticleEmitter() { }

    public bool emit { get; set; } = true;
    public float minEmission { get; set; } = 50f;
    public float maxEmission { get; set; } = 50f;
    public float minEnergy { get; set; } = 3f;
    public float maxEnergy { get; set; } = 3f;
    public int particleCount => m_pool.Count;
    // Stand-in only: particles emitted so far.
    public int emittedCount { get; private set; }

    // A burst of minEmission..maxEmission particles.
    public void Emit() => Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission)));
    public void Emit(int count) => emittedCount += m_pool.Add(count, Random.Range(minEnergy, maxEnergy));
    public void Simulate(float deltaTime) => emittedCount += m_pool.Advance(deltaTime, emit ? (minEmission + maxEmission) / 2f : 0f, (minEnergy + maxEnergy) / 2f);
    public void ClearParticles() => m_pool.Clear();

    internal override void Tick(float deltaTime) => Simulate(deltaTime);
}

// Plays on Awake unless playOnAwake is cleared (as in Unity); emits emissionRate particles a second
// while playing with emission enabled.
public sealed class ParticleSystem : Component
{
    private ParticlePool m_pool = new ParticlePool();
    private bool m_playing, m_paused;

    public bool playOnAwake { get; set; } = true;
    public bool enableEmission { get; set; } = true;
    public float emissionRate { get; set; } = 10f;
    public float startLifetime { get; set; } = 5f;
    public float startSize { get; set; } = 1f;
    public float startSpeed { get; set; } = 5f;
    public Color startColor { get; set; } = Color.white;
    public bool loop { get; set; } = true;
    public float duration { get; set; } = 5f;
    public float playbackSpeed { get; set; } = 1f;
    public float time { get; private set; }
    // Stand-in only: particles emitted so far.
    public int emittedCount { get; private set; }
    public bool isPlaying => m_playing && !m_paused;
    public bool isPaused => m_paused;
    public bool isStopped => !m_playing && !m_paused;
    public int particleCount => m_pool.Count;

    public void Play(bool withChildren = true)
    {
        foreach (ParticleSystem ps in Family(withChildren))
        {
            ps.time = ps.isStopped ? 0f : ps.time;
            ps.m_playing = true;
            ps.m_paused = false;
        }
    }

    // Stops emitting; live particles die out.
    public void Stop(bool withChildren = true)
    {
        foreach (ParticleSystem ps in Family(withChildren))
            ps.m_playing = ps.m_paused = false;
    }

    public void Pause(bool withChildren = true)
    {
        foreach (ParticleSystem ps in Family(withChildren))
            ps.m_paused = ps.m_playing;
    }

    public void Clear(bool withChildren = true)
    {
        foreach (ParticleSystem ps in Family(withChildren))
            ps.m_pool.Clear();
    }

    public void Emit(int count) => emittedCount += m_pool.Add(count, startLifetime);
    public void Simulate(float t) => Advance(t);

    private IEnumerable<ParticleSystem> Family(bool withChildren)
        => withChildren && (object)m_gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

    // A system that does not loop stops emitting after its duration and stops once its particles are gone.
    private void Advance(float deltaTime)
    {
        bool emitting = isPlaying && enableEmission && (loop || time < duration);
        emittedCount += m_pool.Advance(deltaTime, emitting ? emissionRate : 0f, startLifetime);
        time += isPlaying ? deltaTime : 0f;
        if (isPlaying && !loop && time >= duration && m_pool.Count == 0)
            m_playing = false;
    }

    internal override void Tick(float deltaTime)
    {
        if (!m_paused)
            Advance(deltaTime * playbackSpeed);
    }

    internal override void Message(string name)
    {
        if (name == "Awake" && playOnAwake)
            Play(false);
    }
}
