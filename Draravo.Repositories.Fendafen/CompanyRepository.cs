/*
 * Lists companies from FORETAG.EXD in the database directory, creating each Company from its
 * Kortnamn, Namn and Ofullst columns. Get loads the whole list and picks the entry whose Id
 * matches, throwing ArgumentException when none does.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class CompanyRepository : ICompanyRepository
    {
        private readonly IDatabasePath _draravoDatabasePath;
        private readonly IDraravoTableFactory _draravoTableFactory;

        public CompanyRepository(IDatabasePath draravoDatabasePath, IDraravoTableFactory draravoTableFactory)
        {
            _draravoDatabasePath = draravoDatabasePath;
            _draravoTableFactory = draravoTableFactory;
        }

        public Company Get(string companyId)
        {
            // Each call reads and builds every company before searching.
            var companies = GetAll().ToList();
            var company = companies.Find(x => x.Id == companyId);
            if (company == null)
            {
                throw new System.ArgumentException($"Hittar inget företag med id {companyId}");
            }
            return company;
        }

        public IEnumerable<Company> GetAll()
        {
            var pathToForetagEXD = Path.Combine(_draravoDatabasePath.Path, "FORETAG.EXD");
            // Passing true makes the factory require the table to exist.
            var fileTable = _draravoTableFactory.CreateDraravoTable(pathToForetagEXD, true);
            // Deferred: the table's rows are read only when the sequence is enumerated.
            foreach (var row in fileTable.Rows())
            {
                yield return new Company(
                    (string) row["Kortnamn"],
                    (string) row["Namn"],
                    (bool) row["Ofullst"]
                );
            }
        }
    }
}
