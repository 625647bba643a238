/*
 * Writes rows to one table file that stays open from construction until Dispose. Add appends a
 * record. Update walks every record and lets the caller's action decide whether to write the
 * current one back through WriteCurrent. Any Fendafen status other than Ok becomes a
 * FendafenException carrying the path and the status.
 */
using System;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Fendafen;

namespace Draravo.Fendafen.Adapters
{
    /// <summary>
    /// A table opened for writing; disposing it closes the table. Inside a transaction the writes
    /// reach the file when the transaction is committed.
    /// </summary>
    public class WritingDraravoTable : IWritingDraravoTable
    {
        private readonly string _path;
        private readonly xDraravoTable _table;

        public WritingDraravoTable(string path)
        {
            _path = path;
            _table = new xDraravoTable(path, false);
        }

        public void Add(DraravoRow row)
        {
            _table.TomAllaFelt();
            _table.WriteRecordFromRow(row);
            Check(_table.NyPost(), "Kan inte lägga till raden " + row);
        }

        /// <summary>
        /// accountId and period only tell which balance is updated; the filter picks the rows.
        /// </summary>
        public int Update(DraravoRow filter, UpdateAction updateAction, string accountId, DateTime period)
        {
            var count = 0;
            _table.StartIteration();
            while (_table.LesNesta())
            {
                var row = _table.GetRow();
                if (filter.Matches(row))
                {
                    // The action receives WriteCurrent and may write the row back or not; count
                    // includes every matched row either way.
                    updateAction(WriteCurrent, row);
                    count++;
                }
            }
            return count;
        }

        public void SetForetagStatusToCompleted(string kortnamn)
        {
            var filter = new DraravoRow();
            filter["Kortnamn"] = kortnamn;
            Update(filter, (writeRow, row) =>
            {
                row["Ofullst"] = false;
                writeRow(row);
            }, null, default(DateTime));
        }

        /// <summary>
        /// Only a DraravoTransactionAdapter can take the table, and any other implementation fails
        /// the cast.
        /// </summary>
        public void AddToTransaction(IDraravoTransactionAdapter transactionAdapter)
        {
            ((DraravoTransactionAdapter) transactionAdapter).Add(_table);
        }

        private void WriteCurrent(DraravoRow row)
        {
            // Uppdatera rewrites the record the iteration is positioned on, so this is called only
            // from the action while Update's loop stands on the matched row.
            _table.WriteRecordFromRow(row);
            Check(_table.Uppdatera(), "Kan inte uppdatera raden " + row);
        }

        private void Check(int status, string message)
        {
            if (status != (int) DraravoStatus.Ok)
            {
                throw new FendafenException(message, _path, status);
            }
        }

        public void Dispose()
        {
            _table.Close();
        }
    }
}
