/*
 * Contract for a ledger account: identity, coding rules, validity, ledger and account type, linked
 * temporary accounts and balance settings; accounts are comparable, equatable and matchable by id.
 */
using System;

namespace Draravo.Model
{
    public interface IAccount : IComparable<IAccount>, IAmMatchable, IEquatable<IAccount>
    {
        string Id { get; set; }
        string Name { get; set; }
        KonteringsRegel Rekoll { get; set; }
        KonteringsRegel? MomsKoll { get; set; }
        DateTime? ValidTo { get; set; }
        ReskontraTyp? ReskontraTyp { get; set; }
        KontoTyp KontoTyp { get; set; }
        /// <summary>
        /// Invoice.BalanceAccountCodings books moved codings on these when a booking date falls
        /// before or after the invoice date.
        /// </summary>
        IAccount TemporaryDebtAccount { get; set; }
        IAccount TemporaryClaimsAccount { get; set; }
        NormalKontering? Normsaldo { get; set; }
        short Momsrad { get; set; }
        string Motkonto { get; set; }
        string Ikonto1 { get; set; }
        string Ikonto2 { get; set; }
        string KontoNr2 { get; set; }
        NormalKontering NK { get; set; }
        bool? NKkont { get; set; }
    }
}
