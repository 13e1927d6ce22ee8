// Stand-in for the Unity engine's legacy animation (Animation, AnimationState, AnimationClip): keeps clip states on the frame clock, animates nothing.
using System.Collections.Generic;

namespace UnityEngine;

public enum WrapMode { Default, Loop }

public sealed class AnimationClip : Object
{
    // Settable in the stand-in, so that a test or host can make clips of a given length.
    public float length { get; set; }
    public WrapMode wrapMode { get; set; }
}

public sealed class AnimationState
{
    internal float m_targetWeight, m_fadeRate, m_time;
    internal bool m_fading, m_stopWhenFaded;
    internal string m_name;
    internal AnimationClip m_clip;

    public float speed { get; set; } = 1f;
    public float weight { get; set; }
    public bool enabled { get; set; }
}

// States advance by frame time x speed and stop at the clip's end unless the clip loops;
// cross-fades and blends move weights over the fade length.
public sealed class Animation : Behaviour
{
    private List<AnimationState> m_states = new List<AnimationState>();

    public AnimationClip clip { get; set; }
    public bool playAutomatically { get; set; } = true;
    public bool isPlaying => m_states.Exists(s => s.enabled);
    // Null for a name with no clip.
    public AnimationState this[string name] => m_states.Find(s => s.m_name == name);

    public bool IsPlaying(string name) => this[name]?.enabled == true;
    public AnimationClip GetClip(string name) => this[name]?.m_clip;
    public void Stop() => m_states.ForEach(StopState);
    public void Rewind() => m_states.ForEach(s => s.m_time = 0f);

    public void AddClip(AnimationClip clip, string newName)
    {
        m_states.RemoveAll(s => s.m_name == newName);
        m_states.Add(new AnimationState { m_name = newName, m_clip = clip });
    }

    // The default clip.
    public bool Play()
    {
        if ((object)clip != null && !m_states.Exists(s => s.m_clip == clip))
            AddClip(clip, clip.name);
        return (object)clip != null && Play(m_states.Find(s => s.m_clip == clip).m_name);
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

    private static void Start(AnimationState state)
    {
        if (!state.enabled)
            state.m_time = 0f;
        state.enabled = true;
    }

    private static void StopState(AnimationState state)
    {
        state.enabled = state.m_fading = false;
        state.m_time = 0f;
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
            s.m_time += deltaTime * s.speed;
            if (s.m_clip.wrapMode != WrapMode.Loop && (s.speed >= 0f ? s.m_time >= s.m_clip.length : s.m_time <= 0f))
                StopState(s);
        }
    }

    internal override void Message(string name)
    {
        if (name == "Awake" && playAutomatically && (object)clip != null)
            Play();
    }
}
