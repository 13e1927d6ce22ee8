namespace PAC.GUI.Windows.Events
{
    public class DialogClosed
    {
        public string DialogID { get; }
    }
}
