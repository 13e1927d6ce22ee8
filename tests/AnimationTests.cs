using System.Collections.Generic;
using PAC.Animation;
using PAC.EventSystem;
using PAC.GameData;
using PAC.GameData.Serializables;
using PAC.Main;
using PAC.Main.Events;
using PAC.Save;
using PAC.Sound;
using PAC.Sound.Serializables;
using PAC.Utility;
using UnityEngine;
using Xunit;

public class AnimationTests : GameTest
{
    private static GameObject Part(GameObject parent, string name, bool rendered = false)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        if (rendered)
        {
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
        }
        return go;
    }

    private static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Clips(GameObject go, params string[] names)
    {
        UnityEngine.Animation animation = go.AddComponent<UnityEngine.Animation>();
        animation.playAutomatically = false;
        foreach (string name in names)
        {
            animation.AddClip(new AnimationClip { name = name, length = 10f }, name);
        }
        animation.clip = animation.GetClip(names[0]);
        return go;
    }

    private static ParticleSystem Fire(GameObject parent, string name)
    {
        ParticleSystem system = Part(parent, name).AddComponent<ParticleSystem>();
        system.playOnAwake = false;
        system.enableEmission = false;
        return system;
    }

    private static float AlphaOf(Component c) => c.GetComponentInChildren<Renderer>().sharedMaterial.color.a;

    [Fact]
    public void WyvernCuesRunThroughTheManagerWithTexturesByTheBladedSunGlobal()
    {
        SaveSystem.Instance.SetGlobalState("bladed_sun_taken", "yes");
        GameObject go = Inactive("Wyvern");
        WyvernAnims w = go.AddComponent<WyvernAnims>();
        w.liftOff = Clips(Part(go, "LiftOff"), "LiftOff");
        w.attack = Clips(Part(go, "Attack"), "Attack");
        w.eating = Clips(Part(go, "Eating"), "Eat");
        w.rootWyvern = Clips(Part(go, "Root"), "FlyAway", "WyvernBobing");
        w.liftOff_image = Part(go, "LiftOffImage", true);
        w.attack_image = Part(go, "AttackImage", true);
        w.eating_image = Part(go, "EatingImage", true);
        w.attack_image.renderer.enabled = false;
        w.liftOff_without = new Texture2D(1, 1);
        w.dazedStars = Part(go, "Stars");
        w.dazedStars.AddComponent<ParticleEmitter>();
        w.cloud = Fire(go, "Cloud");
        go.SetActive(true);
        StandIn.Step(0.05f);
        Assert.Same(w.liftOff_without, w.liftOff_image.renderer.sharedMaterial.mainTexture);

        IAnimation wyvern = AnimationManager.Instance.GetAnimation("Wyvern");
        wyvern.Play("lift_off");
        Assert.True(w.rootWyvern.animation.IsPlaying("FlyAway"));
        StandIn.Run(0.9f, 0.05f);
        Assert.True(w.liftOff.animation.IsPlaying("LiftOff"));
        StandIn.Run(0.2f, 0.05f);
        Assert.False(w.liftOff.animation.isPlaying);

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
        List<LightingLevelChangedEvent> lights = new List<LightingLevelChangedEvent>();
        EventManager.Instance.Subscribe<LightingLevelChangedEvent>(e => lights.Add(e));
        new GameObject("SceneCamera").AddComponent<Camera>();
        SoundManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SoundContainer>("Sounds"));
        GameObject go = Inactive("Warlock");
        WarlockFaceAnim w = go.AddComponent<WarlockFaceAnim>();
        w.FaceSprites = Part(go, "Face");
        FadingSprite face = Part(w.FaceSprites, "Skull", true).AddComponent<FadingSprite>();
        w.StartEffects = Part(go, "Start");
        ParticleSystem sparkle = Fire(w.StartEffects, "Sparkle");
        w.EndEffects = Part(go, "End");
        ParticleSystem vanish = Fire(w.EndEffects, "Vanish");
        w.EyeAnimations = Clips(Part(go, "Eyes"), "WarlockEyesWide", "WarlockEyesNarrow").animation;
        w.EyeSprite = Part(go, "Glow").AddComponent<tk2dSprite>();
        go.SetActive(true);
        StandIn.Step(0.1f);
        Assert.Equal(0f, AlphaOf(face));

        sparkle.Play();
        AnimationManager.Instance.GetAnimation("Warlock").Play("warlock_taunt_1");
        StandIn.Run(0.2f, 0.1f);
        Assert.Contains(lights, e => e.RoomLightingLevel == 100 && e.FadeDuration == 3f);
        Assert.True(SoundManager.Instance.GetLoadedClip("talimar_taunt_1").isPlaying);
        Assert.Equal(0.75f, w.EyeAnimations["WarlockEyesNarrow"].weight);
        StandIn.Run(3f, 0.1f);
        Assert.Equal(1f, AlphaOf(face));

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
        Assert.True(go == null);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void WraithDestroyedGreenRecoloursTheFiresThenBurnsAway()
    {
        GameObject go = Inactive("Wraith");
        WraithScript w = go.AddComponent<WraithScript>();
        SkinnedMeshFader fader = Part(go, "Model").AddComponent<SkinnedMeshFader>();
        Part(fader.gameObject, "Body").AddComponent<SkinnedMeshRenderer>();
        w.smoke = Fire(go, "Smoke");
        ParticleSystem[] fires = { w.fire_1 = Fire(go, "F1"), w.fire_2 = Fire(go, "F2"), w.fire_3 = Fire(go, "F3"), w.fire_4 = Fire(go, "F4"), w.fire_5 = Fire(go, "F5") };
        foreach (ParticleSystem fire in fires)
        {
            fire.startColor = new Color(1f, 0.5f, 0f, 1f);
        }
        go.SetActive(true);
        StandIn.Step(0.1f);
        w.Play("appear");
        StandIn.Run(1.1f, 0.1f);
        Assert.Equal(1f, AlphaOf(fader));

        w.Play("destroyed_green");
        Assert.All(fires, f => Assert.Equal(new Color(0f, 0.5f, 0f, 1f), f.startColor));
        Assert.True(fires[0].isPlaying);
        StandIn.Run(1.4f, 0.1f);
        Assert.Equal(1f, fader.Alpha);
        StandIn.Run(0.85f, 0.1f);
        Assert.Equal(0f, AlphaOf(fader));
    }

    [Fact]
    public void IronShieldFadesItsSpriteAfterTheDelay()
    {
        GameObject go = Clips(new GameObject("IronShield"), "WoodenShield", "HitByFire", "Withstand", "WoodenShieldLower");
        go.SetActive(false);
        IronShieldAnim s = go.AddComponent<IronShieldAnim>();
        s.ironShieldImage = Part(go, "Image", true);
        FadingSprite sprite = s.ironShieldImage.AddComponent<FadingSprite>();
        s.shieldFire = Fire(go, "Fire");
        s.shieldFireFront = Fire(go, "Front");
        s.sparks1 = Part(go, "Sparks1");
        s.sparks1.AddComponent<ParticleEmitter>();
        s.sparks2 = Part(go, "Sparks2");
        s.sparks2.AddComponent<ParticleEmitter>();
        go.SetActive(true);
        StandIn.Step(0.1f);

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
        GameObject go = Clips(new GameObject("Ice"), "IceElementalIdle", "IceElementalIrate");
        IceElementAnim ice = go.AddComponent<IceElementAnim>();
        StandIn.Step(0.1f);
        ice.Play("IceElementalIdle");
        Assert.True(go.animation.IsPlaying("IceElementalIdle"));

        ice.Play("ice_elemental_irate");
        StandIn.Run(1.4f, 0.1f);
        Assert.True(go.animation.IsPlaying("IceElementalIrate"));
        Assert.False(go.animation.IsPlaying("IceElementalIdle"));
        StandIn.Run(0.2f, 0.1f);
        Assert.True(go.animation.IsPlaying("IceElementalIdle"));
    }

    [Fact]
    public void ManagerFallsBackToTheLegacyClipsOfAnObjectAndForgetsDestroyedCues()
    {
        GameObject camera = Clips(new GameObject("Camera"), "Quake");
        IAnimation quake = AnimationManager.Instance.GetAnimation("Camera");
        quake.Play("Quake");
        Assert.True(camera.animation.IsPlaying("Quake"));
        quake.Stop();
        Assert.False(camera.animation.isPlaying);

        GameObject yorick = new GameObject("Yorick");
        yorick.AddComponent<YorickTalkShort>();
        StandIn.Step(0.1f);
        Assert.IsType<YorickTalkShort>(AnimationManager.Instance.GetAnimation("Yorick"));
        Object.Destroy(yorick);
        StandIn.Step(0.1f);
        Assert.Null(AnimationManager.Instance.GetAnimation("Yorick"));
    }

    [Fact]
    public void OneTimeEffectFiresOnlyOnItsStateChange()
    {
        GameObject go = Inactive("Chest");
        PacItem item = go.AddComponent<PacItem>();
        item.ID = "chest";
        item.States = new List<ItemState> { new ItemState { ID = "closed" }, new ItemState { ID = "open" } };
        OneTimeEffect effect = go.AddComponent<OneTimeEffect>();
        effect.FromState = "closed";
        effect.ToState = "open";
        ParticleEmitter puff = Part(go, "Puff").AddComponent<ParticleEmitter>();
        puff.emit = false;
        ParticleSystem glow = Fire(go, "Glow");
        go.SetActive(true);
        StandIn.Step(0.1f);
        Assert.Equal(0, puff.emittedCount);

        item.ChangeState("open", 0f);
        Assert.Equal(50, puff.emittedCount);
        Assert.True(glow.isPlaying);
        glow.Stop();
        item.ChangeState("closed", 0f);
        Assert.Equal(50, puff.emittedCount);
        Assert.False(glow.isPlaying);
        Assert.Empty(StandIn.Errors);
    }

    [Theory]
    [InlineData("Hard", "icon_hard")]
    [InlineData("Normal", "icon")]
    public void ChangeSpriteOnDifficultySwapsTheSpriteForItsDifficulty(string difficulty, string shown)
    {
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
        CIntPoint p = new CIntPoint(3, 4);
        Assert.Equal(3d, CIntPoint.GetCoord(p, 0));
        Assert.Equal(4d, CIntPoint.GetCoord(p, 1));
        Assert.Equal(25d, CIntPoint.GetDistSquared(new CIntPoint(0, 0), p));
    }
}
