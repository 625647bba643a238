/*
 * Reads fiscal years from a company's REKAR.EXD table and writes new ones to it. GetAll loads the
 * table once and keeps the list in a field. GetActiveYears, GetFirstActiveYear, GetKontoplanstyp
 * and GetFiscalYear all work on that cached list. Save builds one row from an IFiscalYear, adds it
 * through a Transaction and commits it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class FiscalYearRepository : IFiscalYearRepository
    {
        private readonly IDraravoTableFactory _draravoTableFactory;
        /// <summary>
        /// SetDraravoDatabasePath can replace this; the new value affects Save on every call, but
        /// affects GetAll only until its list has been cached.
        /// </summary>
        private string _draravoDatabasePath;
        private FiscalYear _firstRakenskapsar;
        /// <summary>
        /// Filled on the first GetAll call and never reset, whichever company calls later.
        /// </summary>
        private List<FiscalYear> _rakenskapsars;
        private readonly IDraravoTransactionAdapterFactory _draravoTransactionAdapterFactory;
        private readonly ILog _log;

        public FiscalYearRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory, IDraravoTransactionAdapterFactory draravoTransactionAdapterFactory, ILog log)
        {
            _draravoDatabasePath = draravoDatabasePath;
            _draravoTableFactory = draravoTableFactory;
            _draravoTransactionAdapterFactory = draravoTransactionAdapterFactory;
            _log = log;
        }

        public FiscalYearRepository(IDatabasePath draravoDatabasePath, IDraravoTableFactory draravoTableFactory, IDraravoTransactionAdapterFactory draravoTransactionAdapterFactory, ILog log)
        {
            _draravoDatabasePath = draravoDatabasePath.Path;
            _draravoTableFactory = draravoTableFactory;
            _draravoTransactionAdapterFactory = draravoTransactionAdapterFactory;
            _log = log;
        }

        public void SetDraravoDatabasePath(string draravoDatabasePath)
        {
            _draravoDatabasePath = draravoDatabasePath;
        }

        public FiscalYear GetFirstActiveYear(Company company)
        {
            // The cached value is kept even if SetDraravoDatabasePath or a different company is
            // used later.
            if (_firstRakenskapsar == null)
            {
                var activeYears = GetActiveYears(company);
                // An empty result returns null without caching, so the next call reads the active
                // years again.
                if (activeYears.Count == 0)
                {
                    return null;
                }
                // Sort uses FiscalYear's own ordering, and it sorts the new list returned by
                // FindAll, not the cached one.
                activeYears.Sort();
                _firstRakenskapsar = activeYears[0];
            }
            return _firstRakenskapsar;
        }

        public List<FiscalYear> GetActiveYears(Company company)
        {
            return GetAll(company).FindAll(rakenskapsar => rakenskapsar.Status == FiscalYearStatus.PAGAENDE);
        }

        public short GetKontoplanstyp(Company company)
        {
            var activeYears = GetActiveYears(company);
            // Takes the last active year in table row order, not a sorted order; with no active
            // years the index is -1 and the List indexer throws ArgumentOutOfRangeException.
            var latestFiscalYear = activeYears[activeYears.Count - 1];
            return latestFiscalYear.Kptyp;
        }

        public List<FiscalYear> GetAll(Company company)
        {
            if (_rakenskapsars == null)
            {
                var tablePath = Path.Combine(_draravoDatabasePath, company.Id);
                tablePath = Path.Combine(tablePath, "REKAR.EXD");

                var rekarTable = _draravoTableFactory.CreateDraravoTable(tablePath, true);
                _rakenskapsars = new List<FiscalYear>();
                // Each row becomes one FiscalYear in table order; that order decides which year
                // GetKontoplanstyp takes as last and which match GetFiscalYear finds first.
                rekarTable.Rows().Each(x => _rakenskapsars.Add(CreateRakenskapsar(x, company)));
            }
            return _rakenskapsars;
        }

        public string GetFirstActiveYearDirectory(Company company)
        {
            // Snapshot companies get the fixed directory name "snapshot" without reading the REKAR
            // table.
            if (company is SnapshotCompany)
            {
                return "snapshot";
            }
            return GetFirstActiveYear(company).ToString();
        }

        public FiscalYear GetFiscalYear(Company company, DateTime date)
        {
            // Find returns the first year whose range contains the date, so with overlapping years
            // the earlier row wins; no match throws ArgumentException.
            var result = GetAll(company).Find(x => x.IsWithinYear(date));
            if (result == null)
            {
                throw new ArgumentException("Couldn't find a matching fiscal year.");
            }
            return result;
        }

        private static FiscalYear CreateRakenskapsar(DraravoRow row, Company company)
        {
            var startDate = FiscalYearMonthConversion.ToDateTime((int) row["Start_man"]);
            var endDateTime = FiscalYearMonthConversion.ToDateTime((int) row["Slut_man"]);
            var endDate = FiscalYearMonthConversion.EndOfMonth(endDateTime);
            var status = (FiscalYearStatus)row["Status"];
            // The column holds a boxed int, so it is unboxed as int first and then narrowed to
            // short; casting the object straight to short would throw InvalidCastException.
            var kptyp = (short) (int) row["Kptyp"];
            return new FiscalYear(startDate, endDate, status, kptyp);
        }

        public void Save(IFiscalYear fiscalYear, Company company)
        {
            // The transaction receives the adapter factory method itself, not an adapter, and
            // Commit runs only if SaveToRekar returns without throwing.
            var transaction = new Transaction(_draravoTransactionAdapterFactory.CreateTransactionAdapter, _draravoTableFactory, _log);
            SaveToRekar(fiscalYear, transaction, company);
            transaction.Commit();
        }

        private void SaveToRekar(IFiscalYear fiscalYear, Transaction transaction, Company company)
        {
            var row = new DraravoRow();
            row["Start_man"] = ConvertDateTimeToDraravoPeriod(fiscalYear.StartDate);
            row["Slut_man"] = ConvertDateTimeToDraravoPeriod(fiscalYear.EndDate);
            // New rows are always written as PAGAENDE, so GetActiveYears will include them.
            row["Status"] = (int?) FiscalYearStatus.PAGAENDE;
            row["Bokslut"] = null;
            if (fiscalYear.PreviousYear.HasValue)
            {
                row["Foreg_ar"] = ConvertDateTimeToDraravoPeriod(fiscalYear.PreviousYear.Value);
            }
            else
            {
                row["Foreg_ar"] = null;
            }
            // FirstYear and Uppform are required, and a missing one throws before the row reaches
            // the transaction; a missing PreviousYear is stored as null instead.
            if (!fiscalYear.FirstYear.HasValue)
            {
                throw new Exception("Invalid params");
            }
            row["Forsta_ar"] = ConvertDateTimeToDraravoPeriod(fiscalYear.FirstYear.Value);
            row["Ofullst"] = "N";
            row["Datavers"] = 6;
            row["Kptyp"] = fiscalYear.Kptyp;
            if (!fiscalYear.Uppform.HasValue)
            {
                throw new Exception("Invalid params");
            }   
            row["Uppform"] = fiscalYear.Uppform.Value;

            var path = CalculatepathToTable(company);
            transaction.AddRowToTable(path, row);
        }

        private string CalculatepathToTable(Company company)
        {
            return Path.Combine(Path.Combine(_draravoDatabasePath, company.Id), "REKAR.EXD");
        }

        /// <summary>
        /// Builds YYMM from the last two digits of the year and the month, then adds 10000 from
        /// year 2000 on; March 2023 gives "2303" and then 12303, while December 1999 gives 9912.
        /// </summary>
        private int ConvertDateTimeToDraravoPeriod(DateTime dateTime)
        {
            var draravoDateTime = int.Parse((dateTime.Year%100).ToString("D2") + dateTime.Month.ToString("D2"));
            if (dateTime.Year >= 2000)
            {
                draravoDateTime += 10000;
            }
            return draravoDateTime;
        }
    }
}
