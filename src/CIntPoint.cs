/// <summary>
/// Integer 2D point whose coordinates can be read by axis index, with squared-distance calculation
/// and bracketed text output.
/// </summary>
public class CIntPoint
{
    public int X;
    public int Y;

    public CIntPoint(int p_x, int p_y)
    {
        this.X = p_x;
        this.Y = p_y;
    }

    public static double GetCoord(CIntPoint p_point, int p_axis)
    {
        // Axis 0 selects X; any other value selects Y.
        if (p_axis == 0)
            return p_point.X;
        return p_point.Y;
    }

    public static double GetDistSquared(CIntPoint p_1, CIntPoint p_2)
    {
        double x_dist = p_1.X - p_2.X;
        double y_dist = p_1.Y - p_2.Y;
        // Example: (0,0) and (3,4) give 9 + 16 = 25.
        return x_dist * x_dist + y_dist * y_dist;
    }

    public override string ToString()
    {
        // Example output: "[3,4]".
        return "[" + this.X + "," + this.Y + "]";
    }
}
