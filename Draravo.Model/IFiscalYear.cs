/*
 * Read-only fiscal year: its date range and status, plus the Kptyp, FirstYear, PreviousYear and
 * Uppform values.
 */
using System;

namespace Draravo.Model
{
    public interface IFiscalYear
    {
        DateTime StartDate { get; }
        DateTime EndDate { get; }
        FiscalYearStatus Status { get; }
        short Kptyp { get; }
        DateTime? FirstYear { get; }
        DateTime? PreviousYear { get; }
        int? Uppform { get; }
    }
}
