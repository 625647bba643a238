/*
 * Runs as a work package that checks the invoice number series in a company's Draravo LEVFAKT
 * table is unbroken. Work builds the table path from the database root, the company id and the
 * first active fiscal year directory, then opens the table for reading and asserts the series is
 * consecutive. It reports zero steps, ignores any step listener, and Stop has no effect.
 */
using System.IO;
using log4net;

using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class UnbrokenSeriesChecker : IWorkPackage, IStepAble
    {
        private readonly string _draravoDatabasePath;
        private readonly Company _company;
        private readonly ILog _log;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IDraravoTableFactory _draravoTableFactory;
 
        public UnbrokenSeriesChecker(string draravoDatabasePath, 
            Company company, 
            ILog log, 
            IFiscalYearRepository fiscalYearRepository,
            IDraravoTableFactory draravoTableFactory)
        {
            _draravoDatabasePath = draravoDatabasePath;
            _company = company;
            _log = log;
            _fiscalYearRepository = fiscalYearRepository;
            _draravoTableFactory = draravoTableFactory;
        }

        /// <summary>
        /// Zero steps means no progress is reported, which is why SetStepListener keeps nothing.
        /// </summary>
        public int NumberOfSteps { get { return 0; } }

        public void SetStepListener(IStepListener stepListener)
        {
        }

        public void Work(IJobResult result)
        {
            _log.Info("Kontrollerar att fakturanummerserien i Draravo är obruten");
            string debitoreringsTablePath = Path.Combine(_draravoDatabasePath, _company.Id);
            debitoreringsTablePath = Path.Combine(debitoreringsTablePath, _fiscalYearRepository.GetFirstActiveYearDirectory(_company));
            // Example: root D:\db, company 001, year directory FY1 gives
            // D:\db\001\FY1\LEVFAKT.EXD. Path.Combine discards the earlier parts if a later part
            // is rooted.
            debitoreringsTablePath = Path.Combine(debitoreringsTablePath, "LEVFAKT.EXD");

            // The result object is never written to, so any exception from opening the table or
            // from the assertion propagates out of Work.
            _draravoTableFactory.CreateDraravoTable(debitoreringsTablePath, true).AssertLevfaktIsConsecutive();
        }

        public void Stop()
        {
        }
    }
}
