/*
 * Two plan-content choices; Normal is zero, so it is the enum default.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    public enum KontoplansInnehall
    {
        Normal,
        Stor
    }
}
