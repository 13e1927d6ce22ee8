/*
 * Checks light sources against the room lighting level through the LightingLevelChangedEvents they
 * cause. The constructor records every event in m_events in posting order, and Levels reads back
 * their RoomLightingLevel values. Campfires, burning particles, the carried torch, temporary and
 * animation-bound lights, and state-based lights raise and lower the level. A DarknessMask on the
 * camera fades its RoomLight to match.
 */
using System.Collections.Generic;
using System.Linq;
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Main.Events;
using PAC.PostProcess;
using PAC.Save;
using UnityEngine;
using Xunit;

public class LightingTests : GameTest
{
    private readonly List<LightingLevelChangedEvent> m_events = new List<LightingLevelChangedEvent>();

    public LightingTests()
    {
        EventManager.Instance.Subscribe<LightingLevelChangedEvent>(e => m_events.Add(e));
    }

    private int[] Levels => m_events.Select(e => e.RoomLightingLevel).ToArray();

    [Fact]
    public void SourcesRaiseAndLowerTheLevelAndTheMaskFollows()
    {
        DarknessMask mask = new GameObject("SceneCamera").AddComponent<DarknessMask>();
        AutoUpdateLighting fire = new GameObject("Campfire").AddComponent<AutoUpdateLighting>();
        fire.LightingType = LightingManager.LightingEffectType.Campfire;
        GameObject sparks = new GameObject("Sparks");
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<BurnParticleLighting>().LightValue = 10;
        StandIn.Run(1f);
        // The campfire alone gives 15, and the sparks' LightValue of 10 brings it to 25. A level
        // of 25 puts the mask at full light, 1.
        Assert.Equal(new[] { 15, 25 }, Levels);
        Assert.Equal(1f, mask.RoomLight);

        // Without the campfire the level drops to 10. The mask fades rather than jumping: it is
        // between 0.6 and 0.9 at 0.25 s and reaches 0.5 by 0.75 s.
        Object.Destroy(fire.gameObject);
        StandIn.Run(0.25f);
        Assert.Equal(10, Levels.Last());
        Assert.InRange(mask.RoomLight, 0.6f, 0.9f);
        StandIn.Run(0.5f);
        Assert.Equal(0.5f, mask.RoomLight);

        // Stopping the particle system takes their 10 away. Level 0 leaves the mask at about 0.03,
        // compared to four decimal places.
        sparks.particleSystem.Stop();
        StandIn.Run(1f);
        Assert.Equal(new[] { 15, 25, 10, 0 }, Levels);
        Assert.Equal(0.03, mask.RoomLight, 4);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void TheCarriedTorchLightsWhileLitWithUsesLeft()
    {
        PacItem item = Item<PacItem>("torch_1", "lit", "unlit", "lit_magic");
        item.gameObject.AddComponent<UITorchUpdateLighting>();
        ItemInstance saved = SaveSystem.Instance.GetOrAddSavedItemData("torch_1");
        saved.UseCount = 3;
        // The torch gives 10 while lit with 3 uses left. It drops to 0 at no uses after a turn,
        // and returns to 10 in lit_magic with uses. It goes back to 0 once unlit.
        StandIn.Run(0.2f);
        saved.UseCount = 0;
        SaveSystem.Instance.AddTurns(1);
        StandIn.Run(0.2f);
        saved.UseCount = 2;
        item.ChangeState("lit_magic", 0f);
        StandIn.Run(0.2f);
        item.ChangeState("unlit", 0f);
        StandIn.Run(0.2f);
        Assert.Equal(new[] { 10, 0, 10, 0 }, Levels);
    }

    [Fact]
    public void TemporaryLightsExpireAndSceneOnlyOnesGoWithTheScene()
    {
        TemporaryLighting flash = new GameObject("Flash").AddComponent<TemporaryLighting>();
        // The flash keeps its default value and duration but lasts past scene changes. The glow
        // adds 5 for 10 s after a 0.5 s delay.
        flash.CurrentSceneOnly = false;
        TemporaryLighting glow = new GameObject("Glow").AddComponent<TemporaryLighting>();
        glow.LightValue = 5;
        glow.LightDuration = 10f;
        glow.TimeDelay = 0.5f;
        StandIn.Run(1f);
        Assert.Equal(new[] { 10, 15 }, Levels);
        EventManager.Instance.Post(new SceneChangeStartedEvent());
        StandIn.Run(0.5f);
        // The scene change removes only the scene-bound glow, so 15 falls back to 10. The flash
        // then runs out within the next second.
        Assert.Equal(new[] { 10, 15, 10 }, Levels);
        StandIn.Run(1f);
        Assert.Equal(new[] { 10, 15, 10, 0 }, Levels);
    }

    [Fact]
    public void AForcedLevelHoldsWhileTheWarlockGlowsAndItsBleachFades()
    {
        Camera camera = new GameObject("SceneCamera").AddComponent<Camera>();
        DarknessMask mask = camera.gameObject.AddComponent<DarknessMask>();
        // A brazier with a 2 s clip and a 0.3 s delay, and warlock eyes with a 1 s clip, a 0.5 s
        // delay and a value of 30.
        LightWhileAnimating brazier = Clips(new GameObject("Brazier"), 2f, "Play").AddComponent<LightWhileAnimating>();
        brazier.animation.Play();
        brazier.TimeDelay = 0.3f;
        WarlockEyesLight eyes = Clips(new GameObject("Warlock"), 1f, "Play").AddComponent<WarlockEyesLight>();
        eyes.animation.Play();
        eyes.TimeDelay = 0.5f;
        eyes.LightValue = 30;
        StandIn.Run(0.25f);
        ImageEffect bleach = camera.GetComponent<ImageEffect>();
        Assert.Equal("BleachBypass", bleach.Kind);
        Assert.InRange(bleach.Amount, 0.3f, 0.7f);
        StandIn.Run(0.5f);
        Assert.Equal(1f, bleach.Amount);
        Assert.Equal(1f, mask.RoomLight);
        // While the eyes glow, the level is held at 30. No other event is posted, even though the
        // brazier is also lit, and the bleach effect has risen to 1.
        Assert.Equal(new[] { 30 }, Levels);

        StandIn.Run(1f);
        Assert.Equal(new[] { 30, 10 }, Levels);
        // After the glow the level returns to the brazier's 10 over a 0.5 s fade, and the bleach
        // effect is back at 0.
        Assert.Equal(0.5f, m_events[1].FadeDuration);
        Assert.Equal(0f, bleach.Amount);
        StandIn.Run(1f);
        Assert.Equal(new[] { 30, 10, 0 }, Levels);
        Object.Destroy(eyes.gameObject);
        StandIn.Run(0.1f);
        Assert.Null(camera.GetComponent<ImageEffect>());
    }

    [Fact]
    public void ALightMaskShowsAndGoesAtOnceWithItsStateAndIsNeverClickable()
    {
        PacSceneItem lamp = Item<PacSceneItem>("lamp", "lit", "dark");
        GameObject shade = Node(lamp.gameObject, "Shade", typeof(MeshRenderer), typeof(BoxCollider));
        LightMaskGraphic mask = shade.AddComponent<LightMaskGraphic>();
        mask.StateID = "dark";
        StandIn.Step(0.1f);
        Assert.False(shade.renderer.enabled);
        // The 1 s duration of the state change does not delay the mask. Its renderer shows with no
        // step in between.
        lamp.ChangeState("dark", 1f);
        Assert.True(shade.renderer.enabled);
        Assert.False(mask.isClickable);
        // The collider is hit, but the mask does not count as clickable, so nothing is selected.
        Click(shade);
        Assert.Null(ItemManager.Instance.SelectedItem);
        lamp.ChangeState("lit", 1f);
        Assert.False(shade.renderer.enabled);
    }

    // A candle lights from its state at start until its off state (only that one), a torch until any other
    // state; the light still on goes with the component; one with neither type nor value removes itself.
    [Fact]
    public void StateBasedLightsFollowTheirOnAndOffStatesAndGoWithTheirItem()
    {
        PacSceneItem candle = Item<PacSceneItem>("candle", "lit", "dripping", "unlit");
        candle.gameObject.AddComponent<StateBasedUpdateLighting>().LightingType = LightingManager.LightingEffectType.Candle;
        PacSceneItem torch = Item<PacSceneItem>("torch", "unlit", "lit", "burnt");
        torch.gameObject.AddComponent<StateBasedUpdateLighting>().LightingType = LightingManager.LightingEffectType.Torch;
        StateBasedUpdateLighting none = Item<PacSceneItem>("rock", "still").gameObject.AddComponent<StateBasedUpdateLighting>();
        StandIn.Step(0.1f);
        candle.ChangeState("dripping", 0f);
        candle.ChangeState("unlit", 0f);
        torch.ChangeState("lit", 0f);
        torch.ChangeState("burnt", 0f);
        candle.ChangeState("lit", 0f);
        Object.Destroy(candle.gameObject);
        StandIn.Run(0.2f);
        // Traced: the candle starts lit, giving 5. Dripping is not its off state, so nothing is
        // posted. Unlit gives 0, the torch lit gives 10, and burnt gives 0. The candle lit again
        // gives 5, and its destruction gives 0.
        Assert.Equal(new[] { 5, 0, 10, 0, 5, 0 }, Levels);
        Assert.True(none == null);
    }
}
