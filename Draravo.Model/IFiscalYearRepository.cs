/*
 * Looks up a company's fiscal years (all, active, first active and its directory, the one covering
 * a date) and its Kontoplanstyp; the database path is passed in through a setter.
 */
using System;
using System.Collections.Generic;

namespace Draravo.Model
{
    public interface IFiscalYearRepository
    {
        void SetDraravoDatabasePath(string draravoDatabasePath);
        FiscalYear GetFirstActiveYear(Company company);

        List<FiscalYear> GetAll(Company company);

        string GetFirstActiveYearDirectory(Company company);

        FiscalYear GetFiscalYear(Company company, DateTime date);

        List<FiscalYear> GetActiveYears(Company company);

        short GetKontoplanstyp(Company company);
    }
}
