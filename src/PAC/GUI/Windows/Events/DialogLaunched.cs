namespace PAC.GUI.Windows.Events
{
    public class DialogLaunched
    {
        public string DialogID { get; }
    }
}
