namespace PAC.Input
{
    public class ItemSelectedEvent
    {
    }
}
