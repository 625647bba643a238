/*
 * Layout forms numbered 1 to 4; default zero matches no member.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    internal enum Uppstallningsform
    {
        BFL = 1,
        ARL,
        K1,
        K2
    }
}
