namespace PAC.Input
{
    public class ClearAllSelectionsEvent
    {
    }
}
