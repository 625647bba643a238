/*
 * Each query reads the whole table into a list through Read, which opens the file, passes it to a
 * delegate and closes it in finally. The query then filters that list in memory with LINQ,
 * comparing row values either as boxed objects or as invariant strings. The two LEVFAKT checks
 * return nothing and instead throw an ApplicationException describing what they found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Fendafen;

namespace Draravo.Fendafen.Adapters
{
    /// <summary>
    /// A table read through Fendafen. Each read opens the table file, reads and closes it, so it
    /// always sees what has been committed; a missing file reads as an empty table.
    /// </summary>
    public class ReadingDraravoTable : IReadingDraravoTable
    {
        private readonly string _path;

        public ReadingDraravoTable(string path)
        {
            _path = path;
        }

        private T Read<T>(Func<xDraravoTable, T> read, T whenMissing)
        {
            // A missing file returns the caller's fallback without opening anything: 0 for
            // TimeStamp and an empty list for Rows.
            if (!File.Exists(_path))
            {
                return whenMissing;
            }
            var table = new xDraravoTable(_path, true);
            try
            {
                return read(table);
            }
            finally
            {
                // Closing in finally releases the file even when the delegate or a row cast
                // throws.
                table.Close();
            }
        }

        public int TimeStamp
        {
            get { return Read(table => table.HemtaTimestamp(), 0); }
        }

        public IEnumerable<DraravoRow> Rows()
        {
            return Read(table =>
            {
                // The rows are copied into a list inside the delegate, so the file is already
                // closed when the caller enumerates them.
                var rows = new List<DraravoRow>();
                table.StartIteration();
                while (table.LesNesta())
                {
                    rows.Add(table.GetRow());
                }
                return rows;
            }, new List<DraravoRow>());
        }

        public IEnumerable<DraravoRow> GetRows(string id, string column)
        {
            // A null id selects rows whose column is null. Otherwise the value is turned into an
            // invariant string, so an int Kstnr or Vernr of 1 matches the id "1".
            return Rows().Where(row => id == null
                ? row[column] == null
                : row[column] != null && Convert.ToString(row[column], CultureInfo.InvariantCulture) == id).ToList();
        }

        public IEnumerable<DraravoRow> GetRowsRSV(int rekar, int vernr)
        {
            // Equals on boxed values matches only when the stored value has the same type as the
            // int argument, so a long or a string 1 does not match.
            return Rows().Where(row => Equals(row["Rekar"], rekar) && Equals(row["Vernr"], vernr)).ToList();
        }

        public DraravoRow GetLastLevfaktRow()
        {
            // Every row needs an int Anknr for the cast, and an empty table gives null.
            return Rows().OrderBy(row => (int) row["Anknr"]).LastOrDefault();
        }

        public void AssertLevfaktIsConsecutive()
        {
            // Sorted numbers 1, 2, 4 throw at "2 followed by 4". An empty table, a single row or a
            // repeated number passes, because only a step of more than one fails.
            var numbers = Rows().Select(row => (int) row["Anknr"]).OrderBy(anknr => anknr).ToList();
            for (var i = 1; i < numbers.Count; i++)
            {
                if (numbers[i] > numbers[i - 1] + 1)
                {
                    throw new ApplicationException(string.Format(
                        "Ankomstnummerserien i {0} är bruten: {1} följs av {2}", _path, numbers[i - 1], numbers[i]));
                }
            }
        }

        /// <summary>
        /// Lists every invoice from startDate that is missing on either side or whose date, amount,
        /// supplier or external id differ.
        /// </summary>
        public void CheckInvoicesMatchFHS(IDictionary<int, InvoiceData> fhsInvoices, DateTime startDate)
        {
            var differences = new StringBuilder();
            var checkedNumbers = new HashSet<int>();
            // Only Draravo rows dated on or after startDate are compared, and their numbers are
            // recorded so the second loop reports just the FHS invoices not seen here.
            foreach (var row in Rows().Where(row => (DateTime) row["Ankdat"] >= startDate))
            {
                var anknr = (int) row["Anknr"];
                checkedNumbers.Add(anknr);
                InvoiceData invoice;
                if (!fhsInvoices.TryGetValue(anknr, out invoice))
                {
                    differences.AppendLine(string.Format("Ankomstnummer {0} finns i Draravo men inte i FHS", anknr));
                    continue;
                }
                // Dates are compared by day only, the amount exactly as a decimal, and the
                // supplier and external id as strings.
                if (((DateTime) row["Ankdat"]).Date != invoice.Date.Date
                    || (decimal) row["Faktbel"] != invoice.SEKAmount
                    || (string) row["Levnr"] != invoice.SupplierId
                    || (string) row["Fangstref"] != invoice.ExternalId)
                {
                    differences.AppendLine(string.Format(
                        "Ankomstnummer {0} skiljer sig: Draravo Ankdat {1:yyyy-MM-dd} Faktbel {2} Levnr {3} Fangstref {4}, FHS {5}",
                        anknr, row["Ankdat"], row["Faktbel"], row["Levnr"], row["Fangstref"], invoice));
                }
            }
            foreach (var invoice in fhsInvoices.Values.Where(x => x.Date >= startDate && !checkedNumbers.Contains(x.BookingNumber)))
            {
                differences.AppendLine(string.Format("Ankomstnummer {0} finns i FHS men inte i Draravo: {1}",
                    invoice.BookingNumber, invoice));
            }
            // Every difference is collected first, so a single exception lists all of them.
            if (differences.Length > 0)
            {
                throw new ApplicationException("Fakturorna i Draravo och FHS skiljer sig åt:" + Environment.NewLine + differences);
            }
        }

        public IEnumerable<DraravoRow> GetL2KonterRows(int vernr)
        {
            return Rows().Where(row => Equals(row["Vernr"], vernr)).ToList();
        }
    }
}
