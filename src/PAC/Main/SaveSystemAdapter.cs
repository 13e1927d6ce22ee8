/*
 * Declares an empty adapter type that has no members.
 */
namespace PAC.Main
{
    public class SaveSystemAdapter
    {
    }
}
