/*
 * Stores a company's seven VAT account numbers as keys in the MOMSKONTON section of FORETAG.INI,
 * under the database path, company id and first active fiscal-year directory. Saving writes each
 * Momskonto string to its key. Loading reads each key back and keeps a value only when it parses
 * as an int. Failures go to the fatal error reporter as codes 12028, 12029, 12030 or 12032 rather
 * than being rethrown. Unlike the interim storage, the read check reports unexpected parse errors
 * itself and carries on with the remaining keys.
 */
using System;
using System.IO;
using CompanyInformationObjects;
using Draravo.Model;
using Draravo.Repositories.Fendafen;

namespace DataLayer
{
    public class VatAccountStorage : IVatAccountStorage
    {
        private readonly IIniFile _iniFileContainingListOfVatAccounts;
        private readonly IDatabasePath _draravoDatabasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IFatalErrorReporter _fatalErrorHandler;

        const string SECTION = "MOMSKONTON";
        const string SKULD = "Skuld";
        const string FORDRAN = "Fordran";
        const string ORESUTJ = "Oresutj";
        const string INGMOMS = "IngMoms";

        const string UTGMOMS1 = "UtgMoms1";
        const string UTGMOMS2 = "UtgMoms2";
        const string UTGMOMS3 = "UtgMoms3";

        const string TableName = "FORETAG.INI";

        public VatAccountStorage(IIniFile iniFile, 
            IDatabasePath draravoDatabasePath,
            IFiscalYearRepository fiscalYearRepository,
            IFatalErrorReporter fatalErrorHandler)
        {
            _iniFileContainingListOfVatAccounts = iniFile;
            _draravoDatabasePath = draravoDatabasePath;
            _fiscalYearRepository = fiscalYearRepository;
            _fatalErrorHandler = fatalErrorHandler;
        }

        /// <summary>
        /// Writes Skuld, Fordran, Oresutj, IngMoms, UtgMoms1, UtgMoms2 and UtgMoms3 in that order.
        /// A failed write stops at that key, and earlier keys stay written.
        /// </summary>
        public void SaveAllNonStandardVatAccounts(CompanyInformationContainer kontoInfoAttSpara, Company company)
        {
            var pathToDatabase = GetPathToDatabase(company);

            try
            {
                WriteToIniFile(pathToDatabase, SECTION, SKULD, kontoInfoAttSpara.Momskonto.Skuld);
                WriteToIniFile(pathToDatabase, SECTION, FORDRAN, kontoInfoAttSpara.Momskonto.Fordran);
                WriteToIniFile(pathToDatabase, SECTION, ORESUTJ, kontoInfoAttSpara.Momskonto.Oresutj);
                WriteToIniFile(pathToDatabase, SECTION, INGMOMS, kontoInfoAttSpara.Momskonto.IngMoms);
                WriteToIniFile(pathToDatabase, SECTION, UTGMOMS1, kontoInfoAttSpara.Momskonto.UtgMoms1);
                WriteToIniFile(pathToDatabase, SECTION, UTGMOMS2, kontoInfoAttSpara.Momskonto.UtgMoms2);
                WriteToIniFile(pathToDatabase, SECTION, UTGMOMS3, kontoInfoAttSpara.Momskonto.UtgMoms3);
            }
            catch (WriteOperationFailedException exception)
            {
                // A false return from the INI layer arrives here and is reported as 12028 with the
                // path prepended; other exceptions become 12029.
                var errorMessage = "Det gick inte att skriva till " + pathToDatabase + "\n\n" + exception.Message;
                _fatalErrorHandler.FatalError(12028, errorMessage, FatalErrorType.NicePrintErrror);
            }
            catch (Exception exception)
            {
                _fatalErrorHandler.FatalError(12029, exception.Message, FatalErrorType.PotentiallyFatal);
            }
        }

        private void WriteToIniFile(string pathToIniFile, string section, string key, string value)
        {
            // Turns the INI layer's false return into an exception so one catch covers all seven
            // writes.
            if (!_iniFileContainingListOfVatAccounts.WriteString(pathToIniFile, section, key, value))
            {
                throw new WriteOperationFailedException("Det gick inte att uppdatera " + pathToIniFile + "/ " + section + "/ " + key + " med värdet " + value);
            }
        }

        public void GetAllNonStandardMomskonto(CompanyInformationContainer kontoInfoTarEmotInlastaData, Company company)
        {
            // Computed before the try, so a failure locating the fiscal-year directory is not
            // reported as 12030.
            var pathToDatabase = GetPathToDatabase(company);

            try
            {
                kontoInfoTarEmotInlastaData.Momskonto.Skuld = ReadAccount(pathToDatabase, SKULD);
                kontoInfoTarEmotInlastaData.Momskonto.Fordran = ReadAccount(pathToDatabase, FORDRAN);
                kontoInfoTarEmotInlastaData.Momskonto.Oresutj = ReadAccount(pathToDatabase, ORESUTJ);
                kontoInfoTarEmotInlastaData.Momskonto.IngMoms = ReadAccount(pathToDatabase, INGMOMS);
                kontoInfoTarEmotInlastaData.Momskonto.UtgMoms1 = ReadAccount(pathToDatabase, UTGMOMS1);
                kontoInfoTarEmotInlastaData.Momskonto.UtgMoms2 = ReadAccount(pathToDatabase, UTGMOMS2);
                kontoInfoTarEmotInlastaData.Momskonto.UtgMoms3 = ReadAccount(pathToDatabase, UTGMOMS3);
            }
            catch (FileNotFoundException)
            {
                // If any read throws FileNotFoundException, all seven fields are cleared,
                // including those already set.
                kontoInfoTarEmotInlastaData.Momskonto.Skuld = "";
                kontoInfoTarEmotInlastaData.Momskonto.Fordran = "";
                kontoInfoTarEmotInlastaData.Momskonto.Oresutj = "";
                kontoInfoTarEmotInlastaData.Momskonto.IngMoms = "";
                kontoInfoTarEmotInlastaData.Momskonto.UtgMoms1 = "";
                kontoInfoTarEmotInlastaData.Momskonto.UtgMoms2 = "";
                kontoInfoTarEmotInlastaData.Momskonto.UtgMoms3 = "";
            }
            catch (Exception exception)
            {
                _fatalErrorHandler.FatalError(12030, exception.Message, FatalErrorType.PotentiallyFatal);
            }
        }

        /// <summary>
        /// Parses only to validate and returns the original text: "2650" is returned as is and "x1"
        /// becomes empty. An overflowing "99999999999", or a null from ReadString, is reported as
        /// 12032 but still returned unchanged, so reading goes on with the next key.
        /// </summary>
        protected string ReadAccount(string pathToIniFile, string accountType)
        {
            var account = _iniFileContainingListOfVatAccounts.ReadString(pathToIniFile, SECTION, accountType);

            try
            {
                int.Parse(account);
            }
            catch (FormatException)
            {
                account = "";
            }
            catch (Exception exception)
            {
                _fatalErrorHandler.FatalError(12032, exception.Message, FatalErrorType.PotentiallyFatal);
            }

            return account;
        }

        private string GetPathToDatabase(Company company)
        {
            // Same path layout as the interim storage: base path, company id, first active year
            // directory, then FORETAG.INI.
            return Path.Combine(Path.Combine(Path.Combine(_draravoDatabasePath.Path, company.Id), _fiscalYearRepository.GetFirstActiveYearDirectory(company)), TableName);
        }
    }
}
