namespace PAC.GameData.Serializables
{
    /// <summary>Light values of the lighting types and the level from which a room is fully lit (Resources/Lighting.xml).</summary>
    public class LightingData : IContainer
    {
        public int EffectStartPoint;
        public int TorchEffectLighting;
        public int CandleEffectLighting;
        public int CampFireEffectLighting;
        public int OutsideEffectLighting;
    }
}
