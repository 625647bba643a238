/*
 * Cached repository of currencies from VALUTA.EXD, each built with its code and a rate of
 * Valutakurs divided by Faktor. SEK is answered from a static instance with a null rate, without
 * reading the table.
 */
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class CurrencyRepository : CachingRepository<Currency>
    {
        public CurrencyRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, FileIO fileIo, ILog log, JitMaker jitMaker)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitMaker, fileIo, log)
        {
        }

        protected override string TableName => "VALUTA.EXD";

        protected override IEnumerable<Currency> CreateModelObject(DraravoRow row, Company company)
        {
            yield return new Currency((string) row["Valutakod"], GetCurrencyCourse(row));
        }

        private static Currency SEK = new Currency("SEK", null);

        public override Currency Get(Company company, string id)
        {
            // Checked before the base lookup, so SEK needs no VALUTA row and is not added to the
            // object cache.
            if (id == "SEK") return SEK;
            return base.Get(company, id);
        }

        /// <summary>
        /// Example: Valutakurs 85.0 with Faktor 100 gives 0.85. This is floating division, so a
        /// Faktor of 0 gives infinity or NaN rather than an exception. A null Valutakurs gives a
        /// null rate.
        /// </summary>
        private static double? GetCurrencyCourse(DraravoRow row)
        {
            if (row["Valutakurs"] == null)
            {
                return null;
            }
            var valutakurs = (double) row["Valutakurs"];
            var faktor = (int) row["Faktor"];
            return valutakurs/faktor;
        }
    }
}
