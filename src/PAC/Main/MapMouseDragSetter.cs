namespace PAC.Main
{
    public class MapMouseDragSetter
    {
        public bool IsTextBoxMaximized { get; set; }
        public bool InLoadSaveWindow { get; set; }
        public void UpdateDragValue() { }
    }
}
