/*
 * Base for table-backed repositories. A subclass names its table and turns a DraravoRow into model
 * objects, and this class opens the table through FendafenHelper, builds and sorts the list, finds
 * items by id and copies table files between companies. Get goes through TryGet to InternalGet,
 * which by default loads the whole table and matches each item's IsMatch against the id;
 * subclasses may replace InternalGet with an indexed lookup.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draravo.Model;
using log4net;
using System;

namespace Draravo.Repositories.Fendafen
{
    public abstract class Repository<T> : IRepository<T> where T : IAmMatchable
    {
        protected readonly IDraravoTableFactory DraravoTableFactory;
        protected readonly IFiscalYearRepository FiscalYearRepository;
        protected readonly IJitMaker JitMaker;
        private readonly string _draravoDatabasePath;
        private readonly IFileIO _fileIo;
        protected readonly ILog Log;
        protected readonly FendafenHelper FendafenHelper;

        protected Repository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, IJitMaker jitMaker, IFileIO fileIo, ILog log)
        {
            DraravoTableFactory = draravoTableFactory;
            FiscalYearRepository = fiscalYearRepository;
            JitMaker = jitMaker;
            _draravoDatabasePath = draravoDatabasePath;
            _fileIo = fileIo;
            Log = log;
            FendafenHelper = new FendafenHelper(draravoDatabasePath, fiscalYearRepository, draravoTableFactory);
        }

        private TimestampList<T> GetAllObjectsInTable(IReadingDraravoTable draravoTable, Company company)
        {
            var list = new List<T>();

            foreach (var fendafenRow in draravoTable.Rows())
            {
                // A row may yield any number of model objects, and all of them are added in row
                // order.
                var result = CreateModelObject(fendafenRow, company);
                list.AddRange(result);
            }

            // List.Sort uses T's default comparison and wraps a failing comparison in
            // InvalidOperationException; rethrowing the inner exception lets callers see the
            // comparison's own error.
            if (!IsAllRowsSorted)
            {
                try
                {
                    list.Sort();
                }
                catch (InvalidOperationException e)
                {
                    throw e.InnerException;
                }

            }

            return new TimestampList<T>(list, draravoTable.TimeStamp);
        }

        protected abstract IEnumerable<T> CreateModelObject(DraravoRow row, Company company);

        protected virtual bool IsAllRowsSorted
        {
            get { return false; }
        }

        protected abstract string TableName { get; }

        /// <summary>
        /// Builds the same path as FendafenHelper: root, then company Id, then active year
        /// directory, then table name.
        /// </summary>
        protected string CalculatePathToTable(Company company, string tableName)
        {
            return Path.Combine(GetFiscalYearPath(company), tableName);
        }

        protected string GetFiscalYearPath(Company company)
        {
            var path = Path.Combine(_draravoDatabasePath, company.Id);
            return Path.Combine(path, FiscalYearRepository.GetFirstActiveYearDirectory(company));
        }

        private void CopyToDir(string sourceFileName, string destinationDirectory)
        {
            var destinationFileName = Path.Combine(destinationDirectory, Path.GetFileName(sourceFileName));
            _fileIo.Copy(sourceFileName, destinationFileName);
        }

        public virtual void SyncronizeTable(Company fromCompany, Company toCompany)
        {
            // The target directory comes from this repository's own TableName, and every
            // synchronized table is copied into it, so all names from
            // GetNamesOfTablesToSynchronize must live in the same fiscal-year directory.
            var toDirectory = Path.GetDirectoryName(CalculatePathToTable(toCompany, TableName));

            if (!_fileIo.DirectoryExists(toDirectory))
            {
                _fileIo.CreateDirectory(toDirectory);
            }

            foreach (var name in GetNamesOfTablesToSynchronize())
            {
                var fromFile = CalculatePathToTable(fromCompany, name);
                CopyToDir(fromFile, toDirectory);
            }
        }

        /// <summary>
        /// Subclasses that depend on more than one file can return extra table names here.
        /// </summary>
        protected virtual string[] GetNamesOfTablesToSynchronize()
        {
            return new[] { TableName };
        }

        public virtual void Save(T objectToSave, Company company)
        {
            throw new System.NotImplementedException();
        }

        public virtual T LastOne(Company company)
        {
            throw new System.NotImplementedException();
        }

        public bool TryGet(Company company, string id, out T instance)
        {
            // A null id counts as found with a default instance, so Get then returns default
            // instead of throwing.
            if (id == null)
            {
                instance = default(T);
                return true;
            }

            instance = InternalGet(company, id);

            // For a reference type T, any non-null result counts as a hit.
            return !Equals(instance, default(T));
        }

        public virtual TimestampList<T> GetAll(Company company)
        {
            var draravoTable = FendafenHelper.GetDraravoTable(company, TableName);
            return GetAllObjectsInTable(draravoTable, company);
        }

        protected virtual T InternalGet(Company company, string id)
        {
            // Loads and sorts the whole table on each call, then searches the result with IsMatch.
            return GetAll(company).Find(x => x.IsMatch(id));
        }

        public virtual T Get(Company company, string id)
        {
            T instance;
            if (TryGet(company, id, out instance))
            {
                return instance;
            }

            throw new ObjectNotFoundException(string.Format("Kan inte hitta posten av typen {0} med id {1}.",
                typeof (T).Name, id));
        }

        protected T GetSingleRow(Company company, string id, string indexColumn)
        {
            var table = FendafenHelper.GetDraravoTable(company, TableName);
            // Only the first matching row is used, and further rows with the same index value are
            // ignored. CreateModelObject must yield at least one object for that row, or the
            // indexing below throws.
            var rows = table.GetRows(id, indexColumn).ToList();

            if (rows.Count == 0)
            {
                return default(T);
            }

            var row = rows[0];

            return CreateModelObject(row, company).ToList()[0];
        }
    }
}
