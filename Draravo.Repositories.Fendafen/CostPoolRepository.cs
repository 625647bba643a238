/*
 * Cached repository of cost pools from KST.EXD. Each row yields one CostPool built from Kstnr and
 * Kstnamn, and lookups match on Kstnr.
 */
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class CostPoolRepository : CachingRepository<ICostPool>
    {
        public CostPoolRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, FileIO fileIo, ILog log, JitMaker jitMaker)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitMaker, fileIo, log)
        {
        }

        protected override ICostPool InternalGet(Company company, string id)
        {
            // Matches the requested id against the Kstnr column only.
            return GetSingleRow(company, id, "Kstnr");
        }

        protected override string TableName => "KST.EXD";

        protected override IEnumerable<ICostPool> CreateModelObject(DraravoRow row, Company company)
        {
            yield return new CostPool((string) row["Kstnr"], (string) row["Kstnamn"]);
        }
    }
}
