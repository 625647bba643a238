/*
 * Maps account numbers between two numbering schemes, using the company's KONTO.EXD table. The
 * first call to any public method triggers Load, which fills two opposite dictionaries from the
 * same rows. Numbers with no mapping pass through unchanged.
 */
using System.Collections.Generic;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class AccountTranslation: IAccountTranslation
    {
        private Dictionary<string, string> _ptoi;
        private Dictionary<string, string> _itop;

        protected readonly IDraravoTableFactory _draravoTableFactory;
        protected readonly IFiscalYearRepository _fiscalYearRepository;
        protected readonly Company _company;
        protected readonly string _draravoDatabasePath;
        protected bool _loaded;

        public AccountTranslation(IDraravoTableFactory draravoTableFactory, IFiscalYearRepository fiscalYearRepository, 
            Company company, string draravoDatabasePath)
        {
            _draravoTableFactory = draravoTableFactory;
            _fiscalYearRepository = fiscalYearRepository;
            _company = company;
            _draravoDatabasePath = draravoDatabasePath;
            _loaded = false;
        }

        public string TranslateToP(string kontonri)
        {
            if (!_loaded)
                Load();

            if (kontonri == null)
                return null;

            string retVal;

            // Example: a row with Kontonr1 "1910" and Kontonr2 "1920" makes TranslateToP("1910")
            // return "1920", and an unmapped number comes back as given.
            return !_itop.TryGetValue(kontonri, out retVal) ? kontonri : retVal;
        }

        public string TranslateToI(string kontonrp)
        {
            if (!_loaded)
                Load();

            if (kontonrp == null)
                return null;

            string retVal;

            return _ptoi.TryGetValue(kontonrp, out retVal) ? retVal : kontonrp;
        }

        public bool PExists(string kontonrp)
        {
            if (!_loaded)
                Load();

            string retVal;
            // True only for a number that appears as Kontonr2 in a row whose two columns differ; a
            // number equal in both columns gives false.
            return _ptoi.TryGetValue(kontonrp, out retVal);
        }

        private void Load()
        {
            const string entityName = "KONTO.EXD";
            var helper = new FendafenHelper(_draravoDatabasePath, _fiscalYearRepository, _draravoTableFactory);

            var table = helper.GetDraravoTable(_company, entityName);

            _ptoi = new Dictionary<string, string>();
            _itop = new Dictionary<string, string>();

            foreach (var row in table.Rows())
            {
                // Rows whose two numbers are equal are skipped, since the pass-through fallback
                // gives the same translation; a repeated number among the kept rows makes
                // Dictionary.Add throw.
                if (!Equals(row["Kontonr1"], row["Kontonr2"]))
                {
                    _itop.Add(row["Kontonr1"].ToString(), (string)row["Kontonr2"]);
                    _ptoi.Add(row["Kontonr2"].ToString(), (string)row["Kontonr1"]);
                }
            }
            // Set only after both maps are complete, so if reading the table throws, the next call
            // runs Load again.
            _loaded = true;
        }
    }
}
