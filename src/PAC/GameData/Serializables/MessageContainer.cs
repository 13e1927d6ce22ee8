namespace PAC.GameData.Serializables
{
    public class MessageContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
