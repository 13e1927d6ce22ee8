using System.Reflection;
using UnityEngine;
using Xunit;

// Job 17 (and the darkness of job 16): what the image effects on the scene camera give their materials.
public class ImageEffectTests : GameTest
{
    private static Material Mat(object effect, string field) => (Material)effect.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);

    [Fact]
    public void CameraEffects_TintDarknessAndParticleCompositeFeedTheirMaterials()
    {
        GameObject go = new GameObject("SceneCamera");
        go.AddComponent<Camera>();
        ColorTint tint = go.AddComponent<ColorTint>();
        tint.Tint = new Color(1f, 0.5f, 0f, 1f);
        DarknessMask mask = go.AddComponent<DarknessMask>();
        mask.RoomLight = 0.25f;
        ParticleRenderer particles = go.AddComponent<ParticleRenderer>();
        StandIn.Step(0.1f);
        Assert.Equal(new Color(1f, 0.5f, 0f, 1f), Mat(tint, "m_tintMat").GetColor("_TintColor"));
        Assert.Equal(0.25f, Mat(mask, "m_darkness").GetFloat("_RoomLight"));

        // The particles layer, drawn by the shared post-process camera at a tenth of the screen.
        Camera post = GameObject.Find("PostProcessCam").GetComponent<Camera>();
        Assert.Equal(1 << LayerMask.NameToLayer("Particles"), post.cullingMask);
        Assert.Equal(Color.black, post.backgroundColor);
        Texture comp = Mat(particles, "m_compMat").GetTexture("_Comp");
        Assert.Same(post.targetTexture, comp);
        Assert.Equal(new[] { 128, 72 }, new[] { comp.width, comp.height });
        Assert.Empty(StandIn.Errors);
    }
}
