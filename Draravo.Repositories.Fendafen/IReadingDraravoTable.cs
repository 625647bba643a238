/*
 * Read access to one Draravo table: a timestamp, plus all rows or rows filtered by id and column,
 * by two numbers, or by vernr.
 */
using System;
using System.Collections.Generic;

using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public interface IReadingDraravoTable
    {
        int TimeStamp { get; }
        IEnumerable<DraravoRow> Rows();
        IEnumerable<DraravoRow> GetRows(string id, string column);
        IEnumerable<DraravoRow> GetRowsRSV(int rekar, int vernr);
        DraravoRow GetLastLevfaktRow();
        void AssertLevfaktIsConsecutive();
        /// <summary>
        /// Compares table invoices against FHS invoice data keyed by number, from startDate onward.
        /// </summary>
        void CheckInvoicesMatchFHS(IDictionary<int, InvoiceData> fhsInvoices, DateTime startDate);
        IEnumerable<DraravoRow> GetL2KonterRows(int vernr);
    }
}
