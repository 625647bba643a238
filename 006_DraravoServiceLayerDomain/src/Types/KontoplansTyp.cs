namespace Draravo.ServiceLayer.Domain.Types
{
    /// <summary>
    /// Numbering starts at 2, so default(KontoplansTyp) is not a member.
    /// </summary>
    public enum KontoplansTyp
    {
        Bas95 = 2,
        Bas96 = 3,
        EUBas97 = 4,
        BasK1 = 5
    }
}
