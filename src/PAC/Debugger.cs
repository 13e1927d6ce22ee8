namespace PAC
{
    public static class Debugger
    {
        public static bool DeepDebugger { get; set; }
        public static bool Disabled { get; set; }
        public static void Log(Debugger.Severity severity, string message) { }
        public enum Severity { Warning }
    }
}
