// Stand-in for the Unity engine's legacy animation (Animation, AnimationState, AnimationClip): keeps clip states on the frame clock, animates nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

public sealed class AnimationClip : Object
{
    // Settable in the stand-in, so that a test or host can make clips of a given length.
    public float length { get; set; }
    public WrapMode wrapMode { get; set; }
}

public sealed class AnimationState
{
    internal float m_targetWeight, m_fadeRate;
    internal bool m_fading, m_stopWhenFaded;

    public string name { get; set; }
    public AnimationClip clip { get; internal set; }
    public float speed { get; set; } = 1f;
    public float weight { get; set; }
    public bool enabled { get; set; }
    public float time { get; set; }
    public WrapMode wrapMode { get; set; }
    public float length => clip.length;
    public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }

    internal AnimationState Copy() => (AnimationState)MemberwiseClone();
}

// States advance by frame time x speed and stop at the clip's end unless the wrap mode loops;
// cross-fades and blends move weights over the fade length.
public sealed class Animation : Behaviour, IEnumerable
{
    private List<AnimationState> m_states = new List<AnimationState>();

    public AnimationClip clip { get; set; }
    public bool playAutomatically { get; set; } = true;
    public WrapMode wrapMode { get; set; }
    public bool isPlaying => m_states.Exists(s => s.enabled);
    // Null for a name with no clip.
    public AnimationState this[string name] => m_states.Find(s => s.name == name);

    public bool IsPlaying(string name) => this[name]?.enabled == true;
    public AnimationClip GetClip(string name) => this[name]?.clip;
    public IEnumerator GetEnumerator() => m_states.ToArray().GetEnumerator();
    public void Stop() => m_states.ForEach(StopState);
    public void Rewind() => m_states.ForEach(s => s.time = 0f);
    public void Sample() { }
    public void CrossFade(string animation) => CrossFade(animation, 0.3f);

    public void AddClip(AnimationClip clip, string newName)
    {
        m_states.RemoveAll(s => s.name == newName);
        m_states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
    }

    // The default clip.
    public bool Play()
    {
        if ((object)clip != null && !m_states.Exists(s => s.clip == clip))
            AddClip(clip, clip.name);
        return (object)clip != null && Play(m_states.Find(s => s.clip == clip).name);
    }

    // Stops the other clips; a clip already playing goes on without rewinding. False when missing.
    public bool Play(string animation)
    {
        AnimationState target = this[animation];
        if (target == null)
            return false;
        m_states.FindAll(s => s != target).ForEach(StopState);
        Start(target);
        Fade(target, 1f, 0f, false);
        return true;
    }

    // Fades the clip in and every other playing clip out over fadeLength seconds.
    public void CrossFade(string animation, float fadeLength)
    {
        AnimationState target = this[animation];
        if (target == null)
            return;
        m_states.FindAll(s => s != target && s.enabled).ForEach(s => Fade(s, 0f, fadeLength, true));
        Start(target);
        Fade(target, 1f, fadeLength, false);
    }

    public void Blend(string animation, float targetWeight, float fadeLength)
    {
        AnimationState target = this[animation];
        if (target == null)
            return;
        Start(target);
        Fade(target, targetWeight, fadeLength, false);
    }

    public void Stop(string name)
    {
        if (this[name] != null)
            StopState(this[name]);
    }

    private static void Start(AnimationState state)
    {
        if (!state.enabled)
            state.time = 0f;
        state.enabled = true;
    }

    private static void StopState(AnimationState state)
    {
        state.enabled = state.m_fading = false;
        state.time = 0f;
    }

    private static void Fade(AnimationState state, float weight, float fadeLength, bool stop)
    {
        state.m_stopWhenFaded = stop;
        state.m_targetWeight = weight;
        state.m_fadeRate = fadeLength > 0f ? Mathf.Abs(weight - state.weight) / fadeLength : float.PositiveInfinity;
        state.m_fading = true;
        if (fadeLength <= 0f)
            FadeStep(state, 0f);
    }

    // Moves the weight; false when the state stopped because it faded out.
    private static bool FadeStep(AnimationState s, float deltaTime)
    {
        s.weight = s.m_fadeRate == float.PositiveInfinity ? s.m_targetWeight : Mathf.MoveTowards(s.weight, s.m_targetWeight, s.m_fadeRate * deltaTime);
        s.m_fading = s.weight != s.m_targetWeight;
        if (s.m_fading || !s.m_stopWhenFaded || s.weight != 0f)
            return true;
        StopState(s);
        return false;
    }

    internal override void Tick(float deltaTime)
    {
        foreach (AnimationState s in m_states.ToArray())
        {
            if (!s.enabled || s.m_fading && !FadeStep(s, deltaTime))
                continue;
            s.time += deltaTime * s.speed;
            WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || (s.speed >= 0f ? s.time < s.length : s.time > 0f))
                continue;
            if (mode == WrapMode.ClampForever)
                s.time = s.speed >= 0f ? s.length : 0f;
            else
                StopState(s);
        }
    }

    internal override void Message(string name)
    {
        if (name == "Awake" && playAutomatically && (object)clip != null)
            Play();
    }

    internal override void AfterClone() => m_states = m_states.ConvertAll(s => s.Copy());
}
