namespace PAC.Main
{
    public class NguiInterface
    {
        public NguiInterface() { }
    }
}
