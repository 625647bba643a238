/*
 * Callers queue work with AddRowToTable and Update, then call Commit. Commit opens a writing table
 * per queued path, retries the lock through Sleeper, and applies each table's inserts before its
 * updates. It then calls Avsluta, or calls Avbryt and rethrows if any step fails. Tables are
 * disposed on every path out of Commit.
 */
using System;
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    /// <summary>
    /// Collects inserts and updates per table path, then writes them all under one locked Draravo
    /// transaction in Commit.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// Counts retries after the first attempt: with Sleeper's five seconds, Start is tried up
        /// to 13 times across about a minute of waiting.
        /// </summary>
        private const int NumberOfLockAquireRetries = 12;
        /// <summary>
        /// Both caches always hold the same set of keys, because AddTablesToCache adds each path to
        /// both. AddRowsToTables relies on this when it indexes _updateRowCache by the keys of the
        /// tables built from _rowCache.
        /// </summary>
        private readonly Dictionary<string, List<DraravoRow>> _rowCache = new Dictionary<string, List<DraravoRow>>();
        private readonly Dictionary<string, List<UpdateRow>> _updateRowCache = new Dictionary<string, List<UpdateRow>>();
        private readonly IDraravoTransactionAdapter _transactionAdapter;
        private readonly IDraravoTableFactory _draravoTableFactory;
        private readonly ILog _log;
        private readonly Sleeper _sleeper;

        public Transaction(IDraravoTransactionAdapter transactionAdapter,
            IDraravoTableFactory draravoTableFactory, ILog log)
            : this(transactionAdapter, draravoTableFactory, log, new Sleeper())
        {
            
        }

        public Transaction(IDraravoTransactionAdapter transactionAdapter,
            IDraravoTableFactory draravoTableFactory, ILog log, Sleeper sleeper)
        {
            _transactionAdapter = transactionAdapter;
            _draravoTableFactory = draravoTableFactory;
            _log = log;
            _sleeper = sleeper;
        }

        public void AddRowToTable(string tablePath, DraravoRow row)
        {
            _log.DebugFormat(string.Format("Sparar rad till tabell {0}: {1}", tablePath, row));
            AddTablesToCache(tablePath);
            _rowCache[tablePath].Add(row);
        }

        public void Update(string path, DraravoRow filter, UpdateAction updateAction,
            DraravoRow rowToInsert, string accountId, DateTime period)
        {
            // A path used only for updates still gets a table opened in Commit, since the table
            // list comes from _rowCache.
            AddTablesToCache(path);
            var updateRow = new UpdateRow
            {
                Filter = filter,
                UpdateAction = updateAction,
                RowToInsert = rowToInsert,
                AccountId = accountId,
                Period = period
            };
            _updateRowCache[path].Add(updateRow);
        }

        public void Commit()
        {
            // Tables are opened and joined to the transaction before the lock is taken. If locking
            // fails, these tables are disposed before the exception is thrown.
            var tables = AddTablesToTransactionAdapter();

            if (!TryAquireLocks())
            {
                foreach (var table in tables.Values)
                {
                    table.Dispose();
                }
                throw new DraravoLockFailedException();
            }

            try
            {
                AddRowsToTables(tables);
                _transactionAdapter.Avsluta();
                _log.DebugFormat("Transaktion i Draravo avslutad (commit)");
            }
            catch (DraravoFatalException)
            {
                _transactionAdapter.Avbryt();
                _log.DebugFormat("Transaktion i Draravo avbruten (rollback) - Fatalfel");

                throw;
            }
            catch (Exception)
            {
                _transactionAdapter.Avbryt();
                _log.DebugFormat("Transaktion i Draravo avbruten (rollback)");

                throw;
            }
            finally
            {
                _log.DebugFormat("Disposing tables.");

                foreach (var table in tables.Values)
                {
                    table.Dispose();
                }
            }
        }

        private bool TryAquireLocks()
        {
            var numberOfTries = NumberOfLockAquireRetries;

            // try the lock
            var locked = _transactionAdapter.Start();

            // The post-decrement makes the number of retries equal the constant: with 12, the loop
            // sleeps and retries at most 12 times after the first Start.
            while (!locked && numberOfTries-- > 0)
            {
                _log.Debug("Väntar på att få lås till register");
                _sleeper.Sleep();
                locked = _transactionAdapter.Start();
            }

            return locked;
        }

        private void AddRowsToTables(Dictionary<string, IWritingDraravoTable> tables)
        {
            foreach (var path in tables.Keys)
            {
                var table = tables[path];
                var rows = _rowCache[path];
                // Plain inserts for a path go in before that path's updates.
                foreach (var row in rows)
                {
                    table.Add(row);
                }

                var updateRows = _updateRowCache[path];
                foreach (var updateRow in updateRows)
                {
                    var numberOfSimilarRowsUpdated = table.Update(updateRow.Filter,
                        updateRow.UpdateAction, updateRow.AccountId,
                        updateRow.Period);

                    // An update that matched no row falls back to inserting RowToInsert, so each
                    // queued update acts as an update-or-insert.
                    if (numberOfSimilarRowsUpdated == 0)
                    {
                        table.Add(updateRow.RowToInsert);
                    }
                }
            }
        }

        private Dictionary<string, IWritingDraravoTable> AddTablesToTransactionAdapter()
        {
            // add all tables to transaction and set up cache conveniences
            var tables = new Dictionary<string, IWritingDraravoTable>();

            foreach (var path in _rowCache.Keys)
            {
                var table = _draravoTableFactory.CreateDraravoTableForWriting(path);
                table.AddToTransaction(_transactionAdapter);
                tables.Add(path, table);
            }

            return tables;
        }

        private void AddTablesToCache(string tablePath)
        {
            if (!_rowCache.ContainsKey(tablePath))
            {
                _rowCache.Add(tablePath, new List<DraravoRow>());
            }

            if (!_updateRowCache.ContainsKey(tablePath))
            {
                _updateRowCache.Add(tablePath, new List<UpdateRow>());
            }
        }

        /// <summary>
        /// Holds one queued update: the filter, action, account id and period passed to the table's
        /// Update, plus the row inserted when nothing matched.
        /// </summary>
        private class UpdateRow
        {
            public DraravoRow Filter;
            public UpdateAction UpdateAction;
            public DraravoRow RowToInsert;
            public string AccountId;
            public DateTime Period;
        }
    }
}
