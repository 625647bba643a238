/*
 * Resolves a company's table name to a file path under the database root and opens that file
 * through the table factory. The path is built from the root, then the company Id, then the
 * directory the fiscal-year repository reports as the first active year, then the table name.
 * Every call asks the repository again, so nothing is cached here.
 */
using System.IO;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class FendafenHelper
    {
        private readonly string _draravoDatabasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IDraravoTableFactory _draravoTableFactory;

        public FendafenHelper(string draravoDatabasePath, IFiscalYearRepository fiscalYearRepository,
            IDraravoTableFactory draravoTableFactory)
        {
            _draravoDatabasePath = draravoDatabasePath;
            _fiscalYearRepository = fiscalYearRepository;
            _draravoTableFactory = draravoTableFactory;
        }

        public IReadingDraravoTable GetDraravoTable(Company company, string tableName)
        {
            var path = CalculatePathToTable(company, tableName);
            // The flag is true for every company except a SnapshotCompany, which gets false.
            var throwIfMissing = DontThrowExceptionIfSnapshot(company);
            return _draravoTableFactory.CreateDraravoTable(path, throwIfMissing);
        }

        private string GetFiscalYearPath(Company company)
        {
            // Example: root R, company Id 7 and year directory Y give R\7\Y. Path.Combine drops
            // the earlier parts if a later one is rooted.
            var path = Path.Combine(_draravoDatabasePath, company.Id);
            return Path.Combine(path, _fiscalYearRepository.GetFirstActiveYearDirectory(company));
        }

        private string CalculatePathToTable(Company company, string tableName)
        {
            return Path.Combine(GetFiscalYearPath(company), tableName);
        }

        private static bool DontThrowExceptionIfSnapshot(Company company)
        {
            return !(company is SnapshotCompany);
        }
    }
}
