/*
 * Runs the scene effects (blur, curse, warp, lightning, zoom, earthquake and the full-screen
 * darkener) against one orthographic camera and checks what each leaves on it as StandIn time
 * advances. Most effects show up as ImageEffect components on the camera, found by their Kind
 * string. Zoom and earthquake also change the camera's position or size. Each test starts an
 * effect and checks a value partway, as a range around the linear midpoint, and again at the end,
 * as an exact value. It then checks that stopping or resetting removes what the effect added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PAC.Animation;
using PAC.EventSystem;
using PAC.Main;
using PAC.PostProcess;
using PAC.Save;
using PAC.Utility;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
    /// <summary>
    /// A new camera is made for each test. Its z of -10 and size of 4.5 are the rest values the
    /// zoom and earthquake tests expect to get back.
    /// </summary>
    private readonly Camera m_camera;

    public EffectsTests()
    {
        m_camera = new GameObject("SceneCamera").AddComponent<Camera>();
        m_camera.transform.position = new Vector3(0f, 0f, -10f);
        m_camera.orthographicSize = 4.5f;
    }

    /// <summary>
    /// Returns the first effect on the camera whose Kind matches, or null if there is none; the
    /// null checks after a stop or reset depend on that.
    /// </summary>
    private ImageEffect Effect(string kind) => Array.Find(m_camera.GetComponents<ImageEffect>(), e => e.Kind == kind);

    [Fact]
    public void BlurReachesItsTargetOverTheDurationAndGoesOnReset()
    {
        BlurTheScene scene = new GameObject("Blur").AddComponent<BlurTheScene>();
        // The target is 1 over 1 s, so after 0.5 s the amount should be near 0.5. The 0.4–0.6
        // range leaves room for timing.
        scene.Blur(1f, 1f);
        StandIn.Run(0.5f);
        Assert.InRange(Effect("RadialBlur").Amount, 0.4f, 0.6f);
        StandIn.Run(0.6f);
        Assert.Equal(1f, Effect("RadialBlur").Amount);
        // This goes from 1 back to 0 over 0.5 s, so at 0.25 s it is again near 0.5. The Single
        // check shows that retargeting reuses the existing component instead of adding another.
        scene.Blur(0f, 0.5f);
        StandIn.Run(0.25f);
        Assert.InRange(Effect("RadialBlur").Amount, 0.4f, 0.6f);
        Assert.Single(m_camera.GetComponents<ImageEffect>());
        scene.Reset();
        StandIn.Run(0.1f);
        Assert.Null(Effect("RadialBlur"));
    }

    [Fact]
    public void CurseAndWarpRampTheirValuesAndRemoveThemOnStop()
    {
        Curse curse = new GameObject("Curse").AddComponent<Curse>();
        Warp warp = new GameObject("Warp").AddComponent<Warp>();
        curse.Play(2f);
        // The curse ramps to 2 and the warp to 90 degrees, both over 1 s. At 0.5 s that gives
        // about 1 and 45, each checked within ±20%. RGBSplit is already exactly 3 at that point,
        // so it is not ramped.
        warp.Play(90f, 1f);
        StandIn.Run(0.5f);
        Assert.InRange(Effect("DoubleVision").Amount, 0.8f, 1.2f);
        Assert.InRange(Effect("Twirl").Angle, 36f, 54f);
        Assert.Equal(3f, Effect("RGBSplit").Amount);
        StandIn.Run(0.6f);
        Assert.Equal(2f, Effect("DoubleVision").Amount);
        Assert.Equal(90f, Effect("Twirl").Angle);
        // The twirl goes from 90 back to 0 over 0.5 s. At 0.25 s it is about 45, checked within
        // 30–60.
        warp.Play(0f, 0.5f);
        StandIn.Run(0.25f);
        Assert.InRange(Effect("Twirl").Angle, 30f, 60f);
        curse.Stop();
        warp.Stop();
        StandIn.Run(0.1f);
        Assert.Empty(m_camera.GetComponents<ImageEffect>());
        // Unity's == treats a destroyed object as null, so this shows that Stop destroys the
        // warp's own object.
        Assert.True(warp == null);
    }

    [Fact]
    public void LightningStrikesThenIsGone()
    {
        Lightning lightning = new GameObject("Lightning").AddComponent<Lightning>();
        // Setting each min equal to its max makes the random timing fixed: a 0.1 s delay, then a
        // 0.2 s flash at 60.
        lightning.IntensityMin = lightning.IntensityMax = 60f;
        lightning.DelayMin = lightning.DelayMax = 0.1f;
        lightning.DurationMin = lightning.DurationMax = 0.2f;
        lightning.Play(2);
        List<float> seen = new List<float>();
        // This takes 30 steps of 1/30 s, which is 1 s in all. A sample of -1 marks a step with no
        // BCG effect.
        for (int i = 0; i < 30; i++)
        {
            StandIn.Step(1f / 30f);
            seen.Add(Effect("BCG")?.Amount ?? -1f);
        }
        // Each pair of neighbouring samples that goes from not-60 to 60 counts as one strike.
        // Play(2) must give exactly two. Two rounds of 0.1 + 0.2 s fit inside the 1 s sampled.
        Assert.Equal(2, seen.Zip(seen.Skip(1), (a, b) => a != 60f && b == 60f ? 1 : 0).Sum());
        Assert.Equal(-1f, seen.Last());
        Assert.True(lightning == null);

        Lightning stopped = new GameObject("Lightning").AddComponent<Lightning>();
        stopped.Play(2);
        StandIn.Run(0.2f);
        stopped.Stop();
        StandIn.Step(0.1f);
        Assert.Null(Effect("BCG"));
    }

    [Fact]
    public void ZoomsInOnASceneItemAndOutAgain()
    {
        // The door sits at (3, 2). Zooming to size 2 over 1 s gives x ≈ 1.5 and size ≈ 3.25 at 0.5
        // s, halfway from 4.5 to 2. The z value stays at -10.
        Item<PacSceneItem>("door", "closed").transform.position = new Vector3(3f, 2f, 0f);
        ZoomToObject zoom = new GameObject("Zoom").AddComponent<ZoomToObject>();
        zoom.ZoomIn("door", 2f, 1f);
        StandIn.Run(0.5f);
        Assert.InRange(m_camera.transform.position.x, 1.3f, 1.7f);
        Assert.InRange(m_camera.orthographicSize, 3f, 3.5f);
        StandIn.Run(0.6f);
        Assert.Equal(new Vector3(3f, 2f, -10f), m_camera.transform.position);
        Assert.Equal(2f, m_camera.orthographicSize);
        // Zooming out restores the position and size the camera had before the zoom in.
        zoom.ZoomOut();
        StandIn.Run(1.1f);
        Assert.Equal(new Vector3(0f, 0f, -10f), m_camera.transform.position);
        Assert.Equal(4.5f, m_camera.orthographicSize);
    }

    [Fact]
    public void AnEarthquakeZoomsInShakesZoomsOutAndReports()
    {
        Animation shake = new GameObject("Camera").AddComponent<Animation>();
        // A looping 0.5 s clip named Quake, on an object named Camera. The test watches it to see
        // the shake start and stop.
        shake.AddClip(new AnimationClip { length = 0.5f, wrapMode = WrapMode.Loop }, "Quake");
        int completed = 0;
        EventManager.Instance.Subscribe<AnimationCompletedEvent>(e => completed++);
        Earthquake quake = new GameObject("Quake").AddComponent<Earthquake>();
        quake.Play(1f);
        StandIn.Run(0.3f);
        // By 0.3 s the size has already narrowed exactly from 4.5 to 4.3, with the shake playing
        // and a Blur effect on.
        Assert.Equal(4.3f, m_camera.orthographicSize);
        Assert.True(shake.IsPlaying("Quake"));
        Assert.NotNull(Effect("Blur"));
        // After 1.5 s in all, everything is restored: exactly one AnimationCompletedEvent, no
        // Blur, and the quake object destroyed.
        StandIn.Run(1.2f);
        Assert.Equal(4.5f, m_camera.orthographicSize);
        Assert.False(shake.isPlaying);
        Assert.Equal(1, completed);
        Assert.Null(Effect("Blur"));
        Assert.True(quake == null);

        // Played again it keeps one blur; stopped it leaves none, and it can play once more.
        Earthquake stopped = new GameObject("Quake").AddComponent<Earthquake>();
        stopped.Play(1f);
        StandIn.Run(0.3f);
        stopped.Play(1f);
        StandIn.Run(0.3f);
        Assert.Single(m_camera.GetComponents<ImageEffect>(), e => e.Kind == "Blur");
        stopped.Stop();
        StandIn.Step(0.1f);
        Assert.Null(Effect("Blur"));
        stopped.Play(1f);
        StandIn.Run(0.3f);
        Assert.True(shake.IsPlaying("Quake"));
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void FullScreenEffectsClearTheDarkenerAndFollowTurns()
    {
        GameObject dark = new GameObject("Darkener");
        dark.AddComponent<MeshRenderer>();
        // FullScreenEffects is found by name in the assembly that holds ObjectFader, and its
        // public fields are set through reflection. A missing type or field makes the test throw
        // here.
        Component screen = new GameObject("Screen").AddComponent(typeof(ObjectFader).Assembly.GetType("FullScreenEffects"));
        screen.GetType().GetField("Darkener").SetValue(screen, dark.AddComponent<ObjectFader>());
        screen.GetType().GetField("GameCamera").SetValue(screen, m_camera);
        ScreenOverlay overlay = m_camera.gameObject.AddComponent<ScreenOverlay>();
        StandIn.Step(0.1f);
        // One step after start the darkener is fully transparent.
        Assert.Equal(0f, dark.renderer.material.color.a);
        SaveSystem.Instance.AddTurns(3);
        StandIn.Run(0.2f);
        // After 3 turns the counter reads 47 and the overlay stays at 0. After 42 more, 45 in all,
        // the intensity reaches 0.5.
        Assert.Equal(47f, screen.GetType().GetField("counter").GetValue(screen));
        Assert.Equal(0f, overlay.intensity);
        SaveSystem.Instance.AddTurns(42);
        StandIn.Run(0.2f);
        Assert.Equal(0.5f, overlay.intensity);

        // Gone with its camera, as in a scene change, it hears no more turns.
        UnityEngine.Object.Destroy(screen.gameObject);
        UnityEngine.Object.Destroy(m_camera.gameObject);
        StandIn.Step(0.1f);
        // With both the object and its camera destroyed, a new turn must log no errors.
        SaveSystem.Instance.AddTurns(1);
        StandIn.Run(0.2f);
        Assert.Empty(StandIn.Errors);
    }
}
