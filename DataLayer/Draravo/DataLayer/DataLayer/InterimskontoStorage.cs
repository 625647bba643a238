/*
 * Stores a company's four interim account numbers as keys in the IKONTON section of a FORETAG.INI
 * file. The file sits under the database path, the company id and the company's first active
 * fiscal-year directory. Saving copies the container's Interimskonto strings into the file key by
 * key. Loading reads each key back and keeps it only if it parses as an int. Both public methods
 * build the path first, then send failures in the read or write steps to the fatal error reporter
 * with their own codes rather than rethrowing.
 */
using System;
using Draravo.Repositories.Fendafen;
using Draravo.Model;
using CompanyInformationObjects;
using System.IO;

namespace Draravo.DataLayer.DataLayer
{
    public class InterimskontoStorage : IInterimskontoStorage
    {
        private readonly IIniFile _iniFileContainingListOfInterimskonto;
        private readonly IDatabasePath _draravoDatabasePath;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IFatalErrorReporter _fatalErrorHandler;

        /// <summary>
        /// INI section holding all four interim keys; the VAT storage uses another section in a
        /// file of the same name.
        /// </summary>
        const string SECTION = "IKONTON";

        const string FBET_INT = "Fbet_int";
        const string UPPL_INT = "Uppl_int";
        const string FBET_KOST = "Fbet_kost";
        const string UPPL_KOST = "Uppl_kost";

        const string TableName = "FORETAG.INI";

        public InterimskontoStorage(IIniFile iniFile,
            IDatabasePath draravoDatabasePath,
            IFiscalYearRepository fiscalYearRepository,
            IFatalErrorReporter fatalErrorHandler)
        {
            _iniFileContainingListOfInterimskonto = iniFile;
            _draravoDatabasePath = draravoDatabasePath;
            _fiscalYearRepository = fiscalYearRepository;
            _fatalErrorHandler = fatalErrorHandler;
        }

        /// <summary>
        /// Writes in the order Fbet_int, Fbet_kost, Uppl_int, Uppl_kost. The first failed write
        /// stops the rest, and keys already written stay changed in the file.
        /// </summary>
        public void SaveAllNonStandardInterimskonto(CompanyInformationContainer kontoInfoAttSpara, Company company)
        {
            // Built outside the try, so an exception while finding the path reaches the caller
            // instead of the error reporter.
            var pathToDatabase = GetPathToDatabase(company);

            try
            {
                WriteToIniFile(pathToDatabase, SECTION, FBET_INT, kontoInfoAttSpara.Interimskonto.Fbet_Int);
                WriteToIniFile(pathToDatabase, SECTION, FBET_KOST, kontoInfoAttSpara.Interimskonto.Fbet_kost);
                WriteToIniFile(pathToDatabase, SECTION, UPPL_INT, kontoInfoAttSpara.Interimskonto.Uppl_Int);
                WriteToIniFile(pathToDatabase, SECTION, UPPL_KOST, kontoInfoAttSpara.Interimskonto.Uppl_kost);
            }
            catch (WriteOperationFailedException exception)
            {
                // A failed write is reported as code 12025 with the file path prepended; anything
                // else thrown while writing becomes 12026.
                var errorMessage = "Det gick inte att skriva till " + pathToDatabase + "\n\n" + exception.Message;
                _fatalErrorHandler.FatalError(12025, errorMessage, FatalErrorType.NicePrintErrror);
            }
            catch (Exception exception)
            {
                _fatalErrorHandler.FatalError(12026, exception.Message, FatalErrorType.PotentiallyFatal);
            }
        }

        private void WriteToIniFile(string pathToIniFile, string section, string key, string value)
        {
            // The INI layer signals failure by returning false, which is turned into an exception
            // here so one catch in the caller covers every key.
            if (!_iniFileContainingListOfInterimskonto.WriteString(pathToIniFile, section, key, value))
            {
                throw new WriteOperationFailedException("Det gick inte att uppdatera " + pathToIniFile + "/ " + section + "/ " + key + " med värdet " + value);
            }
        }

        public void GetAllNonStandardInterimskonto(CompanyInformationContainer kontoInfoTarEmotInlastaData, Company company)
        {
            var pathToDatabase = GetPathToDatabase(company);

            try
            {
                kontoInfoTarEmotInlastaData.Interimskonto.Fbet_Int = ReadAccount(pathToDatabase, FBET_INT);
                kontoInfoTarEmotInlastaData.Interimskonto.Fbet_kost = ReadAccount(pathToDatabase, FBET_KOST);
                kontoInfoTarEmotInlastaData.Interimskonto.Uppl_Int = ReadAccount(pathToDatabase, UPPL_INT);
                kontoInfoTarEmotInlastaData.Interimskonto.Uppl_kost = ReadAccount(pathToDatabase, UPPL_KOST);
            }
            catch (FileNotFoundException)
            {
                // If a read throws FileNotFoundException, all four fields are cleared, including
                // any already read before the throw.
                kontoInfoTarEmotInlastaData.Interimskonto.Fbet_Int = "";
                kontoInfoTarEmotInlastaData.Interimskonto.Fbet_kost = "";
                kontoInfoTarEmotInlastaData.Interimskonto.Uppl_Int = "";
                kontoInfoTarEmotInlastaData.Interimskonto.Uppl_kost = "";
            }
            catch (Exception exception)
            {
                _fatalErrorHandler.FatalError(12027, exception.Message, FatalErrorType.PotentiallyFatal);
            }
        }

        /// <summary>
        /// Uses int.Parse only as a check and returns the original text. " 2610 " passes and comes
        /// back with its spaces, while "26a0" becomes empty. An overflowing "99999999999" throws
        /// OverflowException, which escapes to the caller and is reported there as 12027.
        /// </summary>
        protected string ReadAccount(string pathToIniFile, string accountType)
        {
            var account = _iniFileContainingListOfInterimskonto.ReadString(pathToIniFile, SECTION, accountType);

            try
            {
                int.Parse(account);
            }
            catch (FormatException)
            {
                account = "";
            }

            return account;
        }

        private string GetPathToDatabase(Company company)
        {
            // With base path D, company id 7 and year directory Y this yields D/7/Y/FORETAG.INI,
            // using the platform's separator.
            return Path.Combine(Path.Combine(Path.Combine(_draravoDatabasePath.Path, company.Id), _fiscalYearRepository.GetFirstActiveYearDirectory(company)), TableName);
        }
    }
}
