namespace PAC.Utility
{
    /// <summary>
    /// Localises plain texts: the strings data may hold a translation under the text itself as its ID.
    /// </summary>
    public class PacLocalization
    {
        private static PacLocalization s_instance;

        public static PacLocalization Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PacLocalization();
                }
                return s_instance;
            }
        }

        public string GetUnkeyed(string text)
        {
            return DefaultStringGenerator.Instance.GetMessage(text, text);
        }
    }
}
