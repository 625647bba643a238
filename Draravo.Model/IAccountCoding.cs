/*
 * Read-only view of one invoice coding line: account, SEK and currency amounts, booking date,
 * text, project and cost pool.
 */
using System;

namespace Draravo.Model
{
    public interface IAccountCoding
    {        
        ICostPool CostPool { get; }
        decimal SEKAmount { get; }
        decimal CurrencyAmount { get; }
        DateTime BookingDate { get; }
        Project Project { get; }
        IAccount Account { get; }
        string Text { get; }
    }
}
