using PAC.GUI;

namespace PAC.GameData.Serializables
{
    public class LoadScene
    {
        public LoadScene(string sceneID, string entryID, UILoadOption loadOption, bool flag1, bool flag2) { }
    }
}
