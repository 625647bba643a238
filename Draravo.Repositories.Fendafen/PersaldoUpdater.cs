/*
 * Supplies the three pieces a PERSALDO.EXD balance update needs for one account coding. The filter
 * is keyed by account, dimension, spec and booking period. The row to insert starts with zero
 * balances plus the coding's amount. The update adds that amount to an existing row.
 */
using System;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    internal class PersaldoUpdater
    {
        private readonly IAccountCoding _accountCoding;
        private readonly PersaldoDim _dim;
        private readonly string _spec;

        public PersaldoUpdater(IAccountCoding accountCoding, PersaldoDim dim, string spec)
        {
            _accountCoding = accountCoding;
            _dim = dim;
            _spec = spec;
        }

        /// <summary>
        /// Each get builds a new row, so RowToInsert's changes never show up in later Filter reads.
        /// </summary>
        public DraravoRow Filter
        {
            get
            {
                return new DraravoRow
                {
                    ["Kontonr"] = _accountCoding.Account.Id,
                    ["Metadim"] = 4,
                    ["Dim"] = (int) _dim,
                    ["Spec"] = _spec,
                    ["Period"] = FiscalYearMonthConversion.ToDraravoInternal(_accountCoding.BookingDate)
                };
            }
        }

        public DraravoRow RowToInsert
        {
            get
            {
                var row = Filter;
                row["Ksaldo"] = 0.00;
                row["Dsaldo"] = 0.00;
                UpdateDebitCredit(row);
                return row;
            }
        }

        public void Update(Action<DraravoRow> updateAction, DraravoRow row)
        {
            UpdateDebitCredit(row);
            updateAction.Invoke(row);
        }

        /// <summary>
        /// Positive amounts add to Dsaldo; zero or negative amounts are subtracted from Ksaldo,
        /// which raises it by their magnitude, so -500 adds 500 to Ksaldo. Both values are
        /// converted to double.
        /// </summary>
        private void UpdateDebitCredit(DraravoRow row)
        {
            if (_accountCoding.SEKAmount > 0)
            {
                row["Dsaldo"] = (double) row["Dsaldo"] + (double) _accountCoding.SEKAmount;
            }
            else
            {
                row["Ksaldo"] = (double) row["Ksaldo"] - (double) _accountCoding.SEKAmount;
            }
        }
    }
}
