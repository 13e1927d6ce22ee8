namespace PAC.Main.Events
{
    /// <summary>The room's light level changed; a negative FadeDuration leaves the fade to the listener.</summary>
    public class LightingLevelChangedEvent
    {
        public LightingLevelChangedEvent(int roomLightingLevel, float fadeDuration)
        {
            RoomLightingLevel = roomLightingLevel;
            FadeDuration = fadeDuration;
        }

        public float FadeDuration { get; private set; }
        public int RoomLightingLevel { get; private set; }
    }
}
