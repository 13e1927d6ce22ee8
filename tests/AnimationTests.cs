/*
 * Drives animation components through their named cues and checks, at set times, which clips play,
 * how particles, renderers, sounds and lighting events change, and when fades finish. Objects are
 * built inactive by the helpers, so every field is wired before the component wakes; each test
 * then activates the object and steps once before playing cues. Time moves by StandIn.Step and
 * StandIn.Run, and several tests end by requiring StandIn.Errors to be empty, so any error
 * recorded while the cues run fails them.
 */
using System.Collections.Generic;
using PAC.Animation;
using PAC.EventSystem;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Main.Events;
using PAC.Save;
using PAC.Sound;
using PAC.Utility;
using UnityEngine;
using Xunit;

public class AnimationTests : GameTest
{
    // A child object with a renderer of its own material.
    private static GameObject Rendered(GameObject parent, string name)
    {
        GameObject go = Node(parent, name);
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
        return go;
    }

    /// <summary>
    /// Starting inactive lets the test add and assign every component before any of them is
    /// activated.
    /// </summary>
    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Emission and play-on-awake start off so the asserts can see the component under test switch
    /// them on and off.
    /// </summary>
    private static ParticleSystem Fire(GameObject parent, string name)
    {
        ParticleSystem system = Child<ParticleSystem>(parent, name);
        system.playOnAwake = false;
        system.enableEmission = false;
        return system;
    }

    /// <summary>
    /// GetComponentInChildren returns the first Renderer on the component's object or below it, so
    /// each faded object holds a single rendered child.
    /// </summary>
    private static float AlphaOf(Component c) => c.GetComponentInChildren<Renderer>().sharedMaterial.color.a;

    [Fact]
    public void WyvernCuesRunThroughTheManagerWithTexturesByTheBladedSunGlobal()
    {
        // With this global set to "yes", the lift-off image must show the liftOff_without texture
        // as soon as the object has been activated and stepped once.
        SaveSystem.Instance.SetGlobalState("bladed_sun_taken", "yes");
        GameObject go = Inactive("Wyvern");
        WyvernAnims w = go.AddComponent<WyvernAnims>();
        w.liftOff = Clips(Node(go, "LiftOff"), 10f, "LiftOff");
        w.attack = Clips(Node(go, "Attack"), 10f, "Attack");
        w.eating = Clips(Node(go, "Eating"), 10f, "Eat");
        w.rootWyvern = Clips(Node(go, "Root"), 10f, "FlyAway", "WyvernBobing");
        w.liftOff_image = Rendered(go, "LiftOffImage");
        w.attack_image = Rendered(go, "AttackImage");
        w.eating_image = Rendered(go, "EatingImage");
        // The attack image starts hidden so the end of the attack cue can be seen re-enabling it.
        w.attack_image.renderer.enabled = false;
        w.liftOff_without = new Texture2D(1, 1);
        w.dazedStars = Child<ParticleEmitter>(go, "Stars").gameObject;
        w.cloud = Fire(go, "Cloud");
        go.SetActive(true);
        StandIn.Step(0.05f);
        Assert.Same(w.liftOff_without, w.liftOff_image.renderer.sharedMaterial.mainTexture);

        IAnimation wyvern = AnimationManager.Instance.GetAnimation("Wyvern");
        // lift_off starts FlyAway on the root at once; LiftOff is still playing after 0.9 and has
        // stopped by 1.1.
        wyvern.Play("lift_off");
        Assert.True(w.rootWyvern.animation.IsPlaying("FlyAway"));
        StandIn.Run(0.9f, 0.05f);
        Assert.True(w.liftOff.animation.IsPlaying("LiftOff"));
        StandIn.Run(0.2f, 0.05f);
        Assert.False(w.liftOff.animation.isPlaying);

        // attack turns the cloud's emission on at once; the attack image stays hidden through 1.9,
        // and by 2.1 it is shown again, the root has gone back from FlyAway to WyvernBobing and
        // the cloud is off.
        wyvern.Play("attack");
        Assert.True(w.cloud.enableEmission);
        StandIn.Run(1.9f, 0.05f);
        Assert.False(w.attack_image.renderer.enabled);
        StandIn.Run(0.2f, 0.05f);
        Assert.True(w.attack_image.renderer.enabled);
        Assert.True(w.rootWyvern.animation.IsPlaying("WyvernBobing"));
        Assert.False(w.rootWyvern.animation.IsPlaying("FlyAway"));
        Assert.False(w.cloud.enableEmission);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void WarlockTauntForcesTheRoomLightShowsTheFaceAndEndsWithEndStuff()
    {
        // Every LightingLevelChangedEvent is kept so the test can look for the forced room level
        // and count later changes.
        List<LightingLevelChangedEvent> lights = new List<LightingLevelChangedEvent>();
        EventManager.Instance.Subscribe<LightingLevelChangedEvent>(e => lights.Add(e));
        new GameObject("SceneCamera").AddComponent<Camera>();
        LoadData();
        GameObject go = Inactive("Warlock");
        WarlockFaceAnim w = go.AddComponent<WarlockFaceAnim>();
        w.FaceSprites = Node(go, "Face");
        FadingSprite face = Rendered(w.FaceSprites, "Skull").AddComponent<FadingSprite>();
        w.StartEffects = Node(go, "Start");
        ParticleSystem sparkle = Fire(w.StartEffects, "Sparkle");
        w.EndEffects = Node(go, "End");
        ParticleSystem vanish = Fire(w.EndEffects, "Vanish");
        w.EyeAnimations = Clips(Node(go, "Eyes"), 10f, "WarlockEyesWide", "WarlockEyesNarrow").animation;
        w.EyeSprite = Child<tk2dSprite>(go, "Glow");
        go.SetActive(true);
        StandIn.Step(0.1f);
        // The face starts fully transparent once the warlock has run its first step.
        Assert.Equal(0f, AlphaOf(face));

        sparkle.Play();
        // Within 0.2 of the taunt the room light is forced to 100 with a 3 second fade, the taunt
        // sound plays and the narrow-eye clip has weight 0.75; after 3.2 the face is fully opaque.
        AnimationManager.Instance.GetAnimation("Warlock").Play("warlock_taunt_1");
        StandIn.Run(0.2f, 0.1f);
        Assert.Contains(lights, e => e.RoomLightingLevel == 100 && e.FadeDuration == 3f);
        Assert.True(SoundManager.Instance.GetLoadedClip("talimar_taunt_1").isPlaying);
        Assert.Equal(0.75f, w.EyeAnimations["WarlockEyesNarrow"].weight);
        StandIn.Run(3f, 0.1f);
        Assert.Equal(1f, AlphaOf(face));

        // Counting from here shows no lighting event from 3.2 to 20.8, then a new one by 21.2,
        // when the start sparkle has stopped and the end vanish effect plays with emission.
        int lightEvents = lights.Count;
        StandIn.Run(17.6f, 0.1f);
        Assert.Equal(lightEvents, lights.Count);
        Assert.True(sparkle.isPlaying);
        StandIn.Run(0.4f, 0.1f);
        Assert.True(lights.Count > lightEvents);
        Assert.False(sparkle.isPlaying);
        Assert.True(vanish.isPlaying && vanish.enableEmission);
        StandIn.Run(1.1f, 0.1f);
        Assert.Equal(0f, AlphaOf(face));
        StandIn.Run(5f, 0.1f);
        // The face is clear again by 22.3 and, 5 later, the comparison with null is true, which
        // Unity's overloaded equality gives for a destroyed object.
        Assert.True(go == null);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void WraithDestroyedGreenRecoloursTheFiresThenBurnsAway()
    {
        GameObject go = Inactive("Wraith");
        WraithScript w = go.AddComponent<WraithScript>();
        SkinnedMeshFader fader = Child<SkinnedMeshFader>(go, "Model");
        Child<SkinnedMeshRenderer>(fader.gameObject, "Body");
        w.smoke = Fire(go, "Smoke");
        // All five fires start orange, (1, 0.5, 0, 1), so the green recolour is visible.
        ParticleSystem[] fires = { w.fire_1 = Fire(go, "F1"), w.fire_2 = Fire(go, "F2"), w.fire_3 = Fire(go, "F3"), w.fire_4 = Fire(go, "F4"), w.fire_5 = Fire(go, "F5") };
        foreach (ParticleSystem fire in fires)
        {
            fire.startColor = new Color(1f, 0.5f, 0f, 1f);
        }
        go.SetActive(true);
        StandIn.Step(0.1f);
        // appear brings the model's alpha to 1 within 1.1.
        w.Play("appear");
        StandIn.Run(1.1f, 0.1f);
        Assert.Equal(1f, AlphaOf(fader));

        // destroyed_green sets every fire's start colour to (0, 0.5, 0, 1) at once and starts
        // them; the fader holds alpha 1 through 1.4 and reaches 0 by 2.25.
        w.Play("destroyed_green");
        Assert.All(fires, f => Assert.Equal(new Color(0f, 0.5f, 0f, 1f), f.startColor));
        Assert.True(fires[0].isPlaying);
        StandIn.Run(1.4f, 0.1f);
        Assert.Equal(1f, fader.Alpha);
        StandIn.Run(0.85f, 0.1f);
        Assert.Equal(0f, AlphaOf(fader));
        // An unknown cue on an object with no Animation does nothing.
        w.Play("no_such_cue");
    }

    [Fact]
    public void IronShieldFadesItsSpriteAfterTheDelay()
    {
        GameObject go = Clips(Inactive("IronShield"), 10f, "WoodenShield", "HitByFire", "Withstand", "WoodenShieldLower");
        IronShieldAnim s = go.AddComponent<IronShieldAnim>();
        s.ironShieldImage = Rendered(go, "Image");
        FadingSprite sprite = s.ironShieldImage.AddComponent<FadingSprite>();
        s.shieldFire = Fire(go, "Fire");
        s.shieldFireFront = Fire(go, "Front");
        s.sparks1 = Child<ParticleEmitter>(go, "Sparks1").gameObject;
        s.sparks2 = Child<ParticleEmitter>(go, "Sparks2").gameObject;
        go.SetActive(true);
        StandIn.Step(0.1f);

        // After destroyed the sprite stays opaque through 1.95, is part way faded (0.3 to 0.7) at
        // 2.35 and clear by 2.9.
        s.Play("destroyed");
        StandIn.Run(1.95f, 0.05f);
        Assert.Equal(1f, AlphaOf(sprite));
        StandIn.Run(0.4f, 0.05f);
        Assert.InRange(AlphaOf(sprite), 0.3f, 0.7f);
        StandIn.Run(0.55f, 0.05f);
        Assert.Equal(0f, AlphaOf(sprite));
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void CueTimingAndAnUnknownCuePlayingTheClipOfThatName()
    {
        GameObject go = Clips(new GameObject("Ice"), 10f, "IceElementalIdle", "IceElementalIrate");
        IceElementAnim ice = go.AddComponent<IceElementAnim>();
        StandIn.Step(0.1f);
        // IceElementalIdle is not a cue, so playing it starts the clip of that name.
        ice.Play("IceElementalIdle");
        Assert.True(go.animation.IsPlaying("IceElementalIdle"));

        // ice_elemental_irate starts IceElementalIrate by 1.4 in place of the idle clip, and by
        // 1.6 the idle clip is playing again.
        ice.Play("ice_elemental_irate");
        StandIn.Run(1.4f, 0.1f);
        Assert.True(go.animation.IsPlaying("IceElementalIrate"));
        Assert.False(go.animation.IsPlaying("IceElementalIdle"));
        StandIn.Run(0.2f, 0.1f);
        Assert.True(go.animation.IsPlaying("IceElementalIdle"));
    }

    [Fact]
    public void OneTimeEffectFiresOnlyOnItsStateChange()
    {
        // The effect watches a closed to open change, so it must fire on that change and stay
        // silent on the way back.
        PacItem item = Item<PacItem>("chest", "closed", "open");
        ParticleEmitter puff = Child<ParticleEmitter>(item.gameObject, "Puff");
        puff.emit = false;
        ParticleSystem glow = Fire(item.gameObject, "Glow");
        OneTimeEffect effect = item.gameObject.AddComponent<OneTimeEffect>();
        effect.FromState = "closed";
        effect.ToState = "open";
        StandIn.Step(0.1f);
        Assert.Equal(0, puff.emittedCount);

        item.ChangeState("open", 0f);
        // The open change emits 50 particles from the puff in one go and starts the glow.
        Assert.Equal(50, puff.emittedCount);
        Assert.True(glow.isPlaying);
        // Stopping the glow by hand lets the next assert show that the reverse change does not
        // restart it, while the count stays at 50.
        glow.Stop();
        item.ChangeState("closed", 0f);
        Assert.Equal(50, puff.emittedCount);
        Assert.False(glow.isPlaying);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void StaffShotFadesItsLoopsInThenOutAtTheBlastAndFiresAtTheEntity()
    {
        LoadData();
        GameObject go = Clips(Inactive("Staff"), 10f, "Charge");
        ShootEntityStaff1 staff = go.AddComponent<ShootEntityStaff1>();
        staff.entity_1 = Clips(Node(go, "Entity"), 10f, "Entity1_Hit", "Entity1_Leave");
        staff.staffFire = Fire(go, "Fire");
        go.SetActive(true);
        StandIn.Step(0.1f);
        // Charge plays at once; at 1.5 the staff loop plays with volume between 0.11 and 0.14 and
        // the blast is not yet loaded; at 2.6 the blast is loaded at volume 0.6; at 3.6 the loop
        // is silent and the staff fire is off.
        AnimationManager.Instance.GetAnimation("Staff").Play("ShootStaffAtEntity1");
        Assert.True(go.animation.IsPlaying("Charge"));
        ISoundClip loop = SoundManager.Instance.GetLoadedClip("staff_loop_2");
        StandIn.Run(1.5f, 0.05f);
        Assert.True(loop.isPlaying);
        Assert.InRange(loop.Source.volume, 0.11f, 0.14f);
        Assert.False(SoundManager.Instance.isClipAlreadyLoaded("staff_blast"));
        StandIn.Run(1.1f, 0.05f);
        Assert.Equal(0.6f, SoundManager.Instance.GetLoadedClip("staff_blast").Source.volume);
        StandIn.Run(1f, 0.05f);
        Assert.Equal(0f, loop.Source.volume);
        Assert.False(staff.staffFire.enableEmission);
        StandIn.Run(0.5f, 0.05f);
        // By 4.1 the fire is back on and the entity plays its hit clip; by 9.6 the fire is off
        // again.
        Assert.True(staff.staffFire.enableEmission);
        Assert.True(staff.entity_1.animation.IsPlaying("Entity1_Hit"));
        StandIn.Run(5.5f, 0.05f);
        Assert.False(staff.staffFire.enableEmission);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void RotateTurnsAboutDownwardYByItsRateInDegreesASecond()
    {
        Rotate wheel = new GameObject("Wheel").AddComponent<Rotate>();
        // Four steps of 0.25 make one second, so the 10 degrees below is one second's rate.
        StandIn.Run(1f, 0.25f);
        // 10 degrees about -y: the rotation's y is sin(-5 degrees).
        Assert.Equal(-0.0872f, wheel.transform.rotation.y, 3);
    }

    [Fact]
    public void PrewarmLegacyRunsTheEmitterThreeSecondsAtAwake()
    {
        ParticleEmitter mist = new GameObject("Mist").AddComponent<ParticleEmitter>();
        mist.gameObject.AddComponent<PrewarmLegacy>();
        // 150 particles over the three seconds is 50 a second.
        Assert.Equal(150, mist.emittedCount);
    }

    [Theory]
    [InlineData("Hard", "icon_hard")]
    [InlineData("Normal", "icon")]
    public void ChangeSpriteOnDifficultySwapsTheSpriteForItsDifficulty(string difficulty, string shown)
    {
        // "Hard" saved against "HARD" in the component still swaps the sprite, so the difficulty
        // comparison ignores case; "Normal" keeps the original "icon".
        SaveSystem.Instance.Data.Difficulty = difficulty;
        GameObject go = Inactive("Icon");
        go.AddComponent<UISprite>().spriteName = "icon";
        ChangeSpriteOnDifficulty change = go.AddComponent<ChangeSpriteOnDifficulty>();
        change.Difficulty = "HARD";
        change.AlternateSpriteName = "icon_hard";
        go.SetActive(true);
        Assert.Equal(shown, go.GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void CIntPointGivesCoordinatesByAxisAndSquaredDistance()
    {
        // Axis 0 gives x and axis 1 gives y; the squared distance from the origin to (3, 4) is 9 +
        // 16 = 25.
        CIntPoint p = new CIntPoint(3, 4);
        Assert.Equal(3d, CIntPoint.GetCoord(p, 0));
        Assert.Equal(4d, CIntPoint.GetCoord(p, 1));
        Assert.Equal(25d, CIntPoint.GetDistSquared(new CIntPoint(0, 0), p));
    }
}
