using System.Collections.Generic;

public class TextWriterData
{
    public List<string> CurrentMessage { get; }
    public List<string> LinesInBox { get; }
}
