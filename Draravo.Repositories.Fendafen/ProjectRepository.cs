/*
 * Maps rows of the PROJEKT.EXD table to Project objects, keeping the number, name and closed flag.
 * A single project is looked up by its Projnr column through GetSingleRow instead of by scanning
 * all rows.
 */
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class ProjectRepository : CachingRepository<Project>
    {
        public ProjectRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory, IFiscalYearRepository fiscalYearRepository, FileIO fileIo, ILog log, JitMaker jitMaker)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitMaker, fileIo, log)
        {
        }

        protected override Project InternalGet(Company company, string id)
        {
            return GetSingleRow(company, id, "Projnr");
        }

        /// <summary>
        /// Each row yields exactly one Project, which GetSingleRow relies on when it takes the
        /// first item.
        /// </summary>
        protected override IEnumerable<Project> CreateModelObject(DraravoRow row, Company company)
        {
            yield return new Project((string) row["Projnr"],
                (string) row["ProjNamn"],
                (bool) row["Avslutat"]);
        }

        protected override string TableName
        {
            get { return "PROJEKT.EXD"; }
        }
    }
}
