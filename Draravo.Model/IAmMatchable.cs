/*
 * Lets an object say whether a string id identifies it, by whichever field the implementer
 * chooses.
 */
namespace Draravo.Model
{
    public interface IAmMatchable
    {
        bool IsMatch(string id);
    }
}
