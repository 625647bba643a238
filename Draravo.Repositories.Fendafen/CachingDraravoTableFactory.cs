/*
 * Decorates a table factory so that reading tables are cached per path for the factory's lifetime.
 * Each cached table is a CachingDraravoTable, which keeps a copy of all rows and rereads them only
 * when the wrapped table's TimeStamp changes. Writing and resource tables go straight to the
 * wrapped factory. Only Rows() is served from the copy; every other query is forwarded.
 */
using System.Collections.Generic;
using System.Linq;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class CachingDraravoTableFactory : IDraravoTableFactory
    {
        private readonly IDraravoTableFactory _wrapped;
        /// <summary>
        /// Keyed by the exact path string, with no locking.
        /// </summary>
        private readonly Dictionary<string, CachingDraravoTable> _cache = new Dictionary<string, CachingDraravoTable>();

        public CachingDraravoTableFactory(IDraravoTableFactory wrapped)
        {
            _wrapped = wrapped;
        }

        public void InitiateFendafen()
        {
            _wrapped.InitiateFendafen();
        }

        public IReadingDraravoTable CreateDraravoTable(string pathToTable, bool throwIfMissing)
        {
            // Once a path is cached, later calls get the same table whatever throwIfMissing they
            // pass.
            if (_cache.ContainsKey(pathToTable))
            {
                return _cache[pathToTable];
            }
            CachingDraravoTable table = new CachingDraravoTable(_wrapped.CreateDraravoTable(pathToTable, throwIfMissing));
            _cache[pathToTable] = table;
            return table;
        }

        public IWritingDraravoTable CreateDraravoTableForWriting(string pathToTable)
        {
            return _wrapped.CreateDraravoTableForWriting(pathToTable);
        }

        public IWritingDraravoTable CreateDraravoTableFromResource(string pathToTable, string resouceName)
        {
            return _wrapped.CreateDraravoTableFromResource(pathToTable, resouceName);
        }
    }

    public class CachingDraravoTable : IReadingDraravoTable
    {
        private readonly IReadingDraravoTable _wrapped;
        /// <summary>
        /// Null until the first call to Rows.
        /// </summary>
        private List<DraravoRow> _tableData;
        private int _timeStamp;
        private bool _cached;

        private void ReadWrappedData()
        {
            // Rereads on first use or whenever the stamp has moved. For example, a first Rows call
            // stores the stamp and rows, a second call with the same stamp returns the same list,
            // and a call after the stamp changes loads a fresh copy.
            if (_cached && _wrapped.TimeStamp == _timeStamp)
            {
                return;
            }
            _cached = true;
            _timeStamp = _wrapped.TimeStamp;
            _tableData = _wrapped.Rows().ToList();
        }

        public CachingDraravoTable(IReadingDraravoTable wrapped)
        {
            _wrapped = wrapped;
        }

        public int TimeStamp => _wrapped.TimeStamp;

        public IEnumerable<DraravoRow> Rows()
        {
            ReadWrappedData();
            // Callers get the same list instance until the next reread.
            return _tableData;
        }
        
        public DraravoRow GetLastLevfaktRow()
        {
            return _wrapped.GetLastLevfaktRow();
        }

        /// <summary>
        /// Forwarded queries read the wrapped table each time rather than the cached rows.
        /// </summary>
        public IEnumerable<DraravoRow> GetRows(string id, string column)
        {
            return _wrapped.GetRows(id, column);
        }

        public IEnumerable<DraravoRow> GetRowsRSV(int rekar, int vernr)
        {
            return _wrapped.GetRowsRSV(rekar, vernr);
        }

        public void AssertLevfaktIsConsecutive()
        {
            _wrapped.AssertLevfaktIsConsecutive();
        }

        public void CheckInvoicesMatchFHS(IDictionary<int, InvoiceData> fhsInvoices, System.DateTime startDate)
        {
            _wrapped.CheckInvoicesMatchFHS(fhsInvoices, startDate);
        }

        public IEnumerable<DraravoRow> GetL2KonterRows(int vernr)
        {
            return _wrapped.GetL2KonterRows(vernr);
        }
    }
}
