namespace PAC.GameData.Serializables
{
    public class ChecklistContainer : PAC.GameData.Serializables.IContainer
    {
    }
}
