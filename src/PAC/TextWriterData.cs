using System.Collections.Generic;

/// <summary>
/// A writer's lines: those of the message still to be written and those shown in the box, each ending in a line break.
/// </summary>
public class TextWriterData
{
    public List<string> CurrentMessage { get; } = new List<string>();
    public List<string> LinesInBox { get; } = new List<string>();
}
