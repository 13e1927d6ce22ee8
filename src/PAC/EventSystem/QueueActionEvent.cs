namespace PAC.EventSystem
{
    public class QueueActionEvent
    {
        public QueueActionEvent(object action) { }
    }
}
