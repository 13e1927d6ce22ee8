using System.Collections.Generic;

/// <summary>
/// A writer's lines: those of the message still to be written and those shown in the box, each ending in a line break.
/// </summary>
public class TextWriterData
{
    private readonly List<string> m_currentMessage = new List<string>();
    private readonly List<string> m_linesInBox = new List<string>();

    public List<string> CurrentMessage
    {
        get { return m_currentMessage; }
    }

    public List<string> LinesInBox
    {
        get { return m_linesInBox; }
    }
}
