/*
 * Computes the room's light level and posts it as LightingLevelChangedEvent. The level is a sum
 * kept per scene name, plus every active temporary light and the torch's share, and a forced level
 * replaces that whole sum until it is ended. Each source change goes through Changed, which stays
 * silent while a level is forced; starting and ending the force post at once. Temporary lights
 * expire through a coroutine on GameController, and lights limited to the current scene are
 * dropped when a scene change starts.
 */
using System.Collections;
using System.Collections.Generic;
using PAC.EventSystem;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Main.Events;
using UnityEngine;

/// <summary>
/// The room's light level: what the current scene's sources add, plus temporary lights and the carried torch,
/// unless a level is forced. Every change posts LightingLevelChangedEvent.
/// </summary>
public class LightingManager
{
    private static LightingManager s_instance;
    private readonly LightingData m_data;
    /// <summary>
    /// Accumulated level per scene, keyed by the loaded scene's name; a scene that was never
    /// adjusted counts as zero because TryGetValue leaves the level at 0.
    /// </summary>
    private readonly Dictionary<string, int> m_sceneLevels = new Dictionary<string, int>();
    /// <summary>
    /// Active temporary lights, matched by reference, so two lights of equal value are still
    /// removed separately.
    /// </summary>
    private readonly List<TemporaryLight> m_temporaryLights = new List<TemporaryLight>();
    /// <summary>
    /// Either 0 or TorchEffectLighting, as set by SetUITorchUseCount.
    /// </summary>
    private int m_torchLight;
    private int? m_forcedLevel;

    private LightingManager()
    {
        m_data = GameDataLoader.LoadDataFromResources<LightingData>("Lighting");
        // Because the subscriptions are made here, scene events are only heard after Instance has
        // first been read.
        EventManager.Instance.Subscribe<SceneChangeStartedEvent>(OnSceneChangeStarted);
        EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);
    }

    public static LightingManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new LightingManager();
            }
            return s_instance;
        }
    }

    public int EffectStartPoint { get { return m_data.EffectStartPoint; } }
    public int TorchEffectLighting { get { return m_data.TorchEffectLighting; } }
    public int CandleEffectLighting { get { return m_data.CandleEffectLighting; } }
    public int CampFireEffectLighting { get { return m_data.CampFireEffectLighting; } }
    public int OutsideEffectLighting { get { return m_data.OutsideEffectLighting; } }

    /// <summary>
    /// Example: a scene level of 2, one temporary light of 3 and the torch at 4 give 9; with a
    /// forced level of 1 the result is 1, whatever the sources are.
    /// </summary>
    private int RoomLightingLevel
    {
        get
        {
            if (m_forcedLevel.HasValue)
            {
                return m_forcedLevel.Value;
            }
            int level;
            m_sceneLevels.TryGetValue(Application.loadedLevelName, out level);
            foreach (TemporaryLight light in m_temporaryLights)
            {
                level += light.Value;
            }
            return level + m_torchLight;
        }
    }

    /// <summary>
    /// Adds the data value for the effect to the current scene's level, or subtracts it when remove
    /// is set; None maps to 0 and so still posts the unchanged level.
    /// </summary>
    public void UpdateRoomLighting(LightingManager.LightingEffectType type, bool remove = false)
    {
        int value = 0;
        switch (type)
        {
        case LightingEffectType.Torch: value = TorchEffectLighting; break;
        case LightingEffectType.Candle: value = CandleEffectLighting; break;
        case LightingEffectType.Campfire: value = CampFireEffectLighting; break;
        case LightingEffectType.Outside: value = OutsideEffectLighting; break;
        }
        UpdateRoomLighting(remove ? -value : value, -1f);
    }

    public void UpdateRoomLighting(int value, float fadeDuration)
    {
        int level;
        m_sceneLevels.TryGetValue(Application.loadedLevelName, out level);
        // The value is added rather than set, so applying the same effect twice counts it twice,
        // and each add needs a matching remove to get back to the starting level.
        m_sceneLevels[Application.loadedLevelName] = level + value;
        Changed(fadeDuration);
    }

    public void AddTemporaryLight(int value, float duration, bool currentSceneOnly)
    {
        TemporaryLight light = new TemporaryLight { Value = value, CurrentSceneOnly = currentSceneOnly };
        m_temporaryLights.Add(light);
        Changed(-1f);
        // The expiry runs on GameController's behaviour, which is kept across scene loads, so the
        // timer keeps running when the scene changes.
        GameController.Instance.StartCoroutine(ExpireRoutine(light, duration));
    }

    // The carried torch lights the room while it has uses left.
    public void SetUITorchUseCount(int count)
    {
        // Any positive count gives the full torch value, and only a switch between zero and
        // positive posts, so going from 5 uses to 3 posts nothing.
        int light = count > 0 ? TorchEffectLighting : 0;
        if (light != m_torchLight)
        {
            m_torchLight = light;
            Changed(-1f);
        }
    }

    public void ForceRoomLightingStart(int value, float fadeDuration)
    {
        m_forcedLevel = value;
        // Posts directly rather than through Changed, which would stay silent now that a level is
        // forced.
        Post(fadeDuration);
    }

    public void ForceRoomLightingEnd(float fadeDuration)
    {
        m_forcedLevel = null;
        // The posted level is recomputed from the sources, so changes made while the level was
        // forced take effect now.
        Post(fadeDuration);
    }

    private IEnumerator ExpireRoutine(TemporaryLight light, float duration)
    {
        yield return new WaitForSeconds(duration);
        // Remove returns false when a scene change has already dropped this light, which avoids a
        // second post.
        if (m_temporaryLights.Remove(light))
        {
            Changed(-1f);
        }
    }

    private void OnSceneChangeStarted(SceneChangeStartedEvent e)
    {
        // Only scene-limited lights are dropped; the others carry into the next scene and still
        // expire on their timers. Nothing is posted when none was removed.
        if (m_temporaryLights.RemoveAll(light => light.CurrentSceneOnly) > 0)
        {
            Changed(-1f);
        }
    }

    // The new scene has its own level.
    private void OnSceneChangeComplete(SceneChangeCompleteEvent e)
    {
        Changed(-1f);
    }

    // A forced level holds until it ends, whatever the sources do meanwhile.
    private void Changed(float fadeDuration)
    {
        if (!m_forcedLevel.HasValue)
        {
            Post(fadeDuration);
        }
    }

    private void Post(float fadeDuration)
    {
        EventManager.Instance.Post(new LightingLevelChangedEvent(RoomLightingLevel, fadeDuration));
    }

    private class TemporaryLight
    {
        public int Value;
        public bool CurrentSceneOnly;
    }

    public enum LightingEffectType { None, Torch, Candle, Campfire, Outside }
}
