/*
 * Declares an interface with no members, so implementing it requires no methods.
 */
namespace PAC.Utility
{
    public interface IFader
    {
    }
}
