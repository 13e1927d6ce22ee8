public class LightingManager
{
    private static LightingManager s_instance;
        public static LightingManager Instance { get { if (s_instance == null) { s_instance = new LightingManager(); } return s_instance; } }
    public int EffectStartPoint { get; }
    public int TorchEffectLighting { get; }
    public int CandleEffectLighting { get; }
    public int CampFireEffectLighting { get; }
    public int OutsideEffectLighting { get; }
    public void UpdateRoomLighting(LightingManager.LightingEffectType type, bool remove = false) { }
    public void UpdateRoomLighting(int value, float fadeDuration) { }
    public void AddTemporaryLight(int value, float duration, bool currentSceneOnly) { }
    public void SetUITorchUseCount(int count) { }
    public void ForceRoomLightingStart(int value, float fadeDuration) { }
    public void ForceRoomLightingEnd(float fadeDuration) { }
    public enum LightingEffectType { None, Torch, Candle, Campfire, Outside }
}
