/*
 * DialogBase posts this with the closed dialog's type name as DialogID.
 */
namespace PAC.GUI.Windows.Events
{
    public class DialogClosed
    {
        public DialogClosed(string dialogID)
        {
            DialogID = dialogID;
        }

        public string DialogID { get; private set; }
    }
}
