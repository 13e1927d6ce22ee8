using System.Collections.Generic;

namespace PAC.GameData.Serializables
{
    /// <summary>
    /// The data file of the scenes: each scene's states (the first is the initial one).
    /// </summary>
    public class SceneContainer : IContainer
    {
        public List<SceneData> Scenes = new List<SceneData>();
    }

    public class SceneData
    {
        public string ID;
        public List<ObjectState> States = new List<ObjectState>();
    }
}
