namespace PAC.Main.Events
{
    public class LightingLevelChangedEvent
    {
        public float FadeDuration { get; }
        public int RoomLightingLevel { get; }
    }
}
