/*
 * Plan types with fixed, gapped codes 2–5 and 10–13; zero is unnamed.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    public enum KontoplansTyp
    {
        Bas95 = 2,
        Bas96 = 3,
        EUBas97 = 4,
        BasK1 = 5,
        K10 = 10,
        K11 = 11,
        K12 = 12,
        K13 = 13
    }
}
