namespace PAC.Utility
{
    public class PacLocalization
    {
        private static PacLocalization s_instance;
        public static PacLocalization Instance { get { if (s_instance == null) { s_instance = new PacLocalization(); } return s_instance; } }
        public string GetUnkeyed(string text) { return default; }
    }
}
