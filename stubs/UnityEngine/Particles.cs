// Stand-in for the Unity engine's particles (legacy ParticleEmitter, ParticleSystem): counts emitted particles and keeps play state, draws nothing.
namespace UnityEngine;

// Emits 50 particles a second while emit is set, and 50 in a burst.
public class ParticleEmitter : Component
{
    private const float Emission = 50f;
    private float m_carry;

    public bool emit { get; set; } = true;
    // Stand-in only: particles emitted so far.
    public int emittedCount { get; private set; }

    public void Emit() => emittedCount += (int)Emission;

    // Fractions of a particle carry over to later steps.
    public void Simulate(float deltaTime)
    {
        m_carry += emit ? Emission * deltaTime : 0f;
        emittedCount += (int)m_carry;
        m_carry -= (int)m_carry;
    }

    internal override void Tick(float deltaTime) => Simulate(deltaTime);
}

// Plays on Awake unless playOnAwake is cleared (as in Unity), then until stopped (it loops, as by default).
public sealed class ParticleSystem : Component
{
    public bool playOnAwake { get; set; } = true;
    public bool enableEmission { get; set; } = true;
    public float emissionRate { get; set; }
    public float startLifetime { get; set; }
    public float startSize { get; set; }
    public Color startColor { get; set; }
    public bool isPlaying { get; private set; }

    public void Play(bool withChildren = true) => SetPlaying(true, withChildren);
    public void Stop(bool withChildren = true) => SetPlaying(false, withChildren);

    private void SetPlaying(bool playing, bool withChildren)
    {
        foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
            ps.isPlaying = playing;
    }

    internal override void Message(string name)
    {
        if (name == "Awake" && playOnAwake)
            isPlaying = true;
    }
}
