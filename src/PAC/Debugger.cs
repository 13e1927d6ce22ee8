namespace PAC
{
    /// <summary>
    /// The framework's log: messages go to the engine's log unless the debugger is disabled.
    /// </summary>
    public static class Debugger
    {
        public enum Severity { Warning }

        public static bool DeepDebugger { get; set; }
        public static bool Disabled { get; set; }

        public static void Log(Severity severity, string message)
        {
            if (!Disabled)
            {
                UnityEngine.Debug.LogWarning(message);
            }
        }
    }
}
