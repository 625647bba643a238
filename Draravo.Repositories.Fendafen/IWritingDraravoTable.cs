/*
 * Write access to a Draravo table, disposable after use. Rows are added, changed through an
 * UpdateAction callback, or enlisted in a caller's transaction adapter.
 */
using System;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public interface IWritingDraravoTable : IDisposable
    {
        void Add(DraravoRow row);
        /// <summary>
        /// Uppdatera rad eller rad(er).
        /// </summary>
        /// <returns>Antal påverkade rader</returns>
        int Update(DraravoRow filter, UpdateAction updateAction, string accountId, DateTime period);
        void SetForetagStatusToCompleted(string kortnamn);
        /// <summary>
        /// Enlists this table's writes in the given transaction adapter.
        /// </summary>
        void AddToTransaction(IDraravoTransactionAdapter transactionAdapter);
    }
}
