/*
 * DialogBase posts this from Show, with the dialog's type name as ID.
 */
namespace PAC.GUI.Windows.Events
{
    public class DialogLaunched
    {
        public DialogLaunched(string dialogID)
        {
            DialogID = dialogID;
        }

        public string DialogID { get; private set; }
    }
}
