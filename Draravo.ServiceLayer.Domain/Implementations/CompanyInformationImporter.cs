/*
 * Imports company information from an XML file that is first validated against an XSD and then
 * deserialized into a container. ImportCompanyInformation hands the container to KontoTableWriter
 * for the KONTO table in the given directory. It closes that table before saving the non-standard
 * interim and VAT account settings for the named company. ImportKontoplanTyp runs the same
 * validation and read but returns only the plan type.
 */
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Interfaces;
using CompanyInformationObjects;
using Draravo.Model;
using System.IO;
using DataLayer;
using Draravo.DataLayer.DataLayer;
using Draravo.Repositories.Fendafen;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class CompanyInformationImporter : ICompanyInformationImporter
    {
        private readonly IDraravoTableFactory _tableFactory;
        private readonly ICompanyXmlIoHandler _xmlIoHandler;
        private readonly IInterimskontoStorage _interimskontoStorage;
        private readonly IVatAccountStorage _momskontoStorage;
        private readonly IFatalErrorReporter _fatalErrorReporter;

        public CompanyInformationImporter(   IDraravoTableFactory tableFactory,
                                             ICompanyXmlIoHandler xmlIoHandler,
                                             IInterimskontoStorage interimskontoStorage,
                                             IVatAccountStorage momskontoStorage,
                                             IFatalErrorReporter fatalErrorReporter)
        {
            _tableFactory = tableFactory;
            _xmlIoHandler = xmlIoHandler;
            _interimskontoStorage = interimskontoStorage;
            _momskontoStorage = momskontoStorage;
            _fatalErrorReporter = fatalErrorReporter;
        }

        /// <summary>
        /// Validation and import each open and parse the file, so it is read twice. Validation runs
        /// first, so schema errors are reported before the data is used.
        /// </summary>
        private CompanyInformationContainer ReadCompanyInformationFromFile(string fullPathToXmlFileContainingImportData, string fullPathToXsdFileContainingValidation)
        {
            _xmlIoHandler.ValidateCompanyInformationXmlAgainstXsd(fullPathToXmlFileContainingImportData, fullPathToXsdFileContainingValidation);
            return _xmlIoHandler.ImportCompanyInformationFromXML(fullPathToXmlFileContainingImportData);
        }


        public void ImportCompanyInformation(
                            string companyNameReceivingImportedData,
                            string fullPathToXmlFileContainingImportData,
                            string rekarkatalog,
                            string fullPathToXsdFileContainingValidation)
        {

            var companyInformationContainer = ReadCompanyInformationFromFile(fullPathToXmlFileContainingImportData, fullPathToXsdFileContainingValidation);

            var kontoTableWriter = new KontoTableWriter(_fatalErrorReporter);
            // The table is opened from KONTO.EXD inside rekarkatalog. The using block disposes it
            // right after writing, even when the writer throws.
            using (var table = _tableFactory.CreateDraravoTableFromResource(Path.Combine(rekarkatalog, "KONTO.EXD"), "Database:KONTO"))
            {
                kontoTableWriter.WriteToKontoByRekar(table, companyInformationContainer);
            }

            // Interim and VAT settings are saved under the company name only after the KONTO
            // write, so they are not reached if that write throws.
            var company = new Company(companyNameReceivingImportedData, "", false);
            _interimskontoStorage.SaveAllNonStandardInterimskonto(companyInformationContainer, company);
            _momskontoStorage.SaveAllNonStandardVatAccounts(companyInformationContainer, company);
        }

        /// <summary>
        /// Validates and deserializes the whole file only to return Kontoplan.Kptyp.
        /// </summary>
        public short ImportKontoplanTyp(string fullPathToXmlFileContainingImportData, string fullPathToXsdFileContainingValidation)
        {
            var companyInformationContainer = ReadCompanyInformationFromFile(fullPathToXmlFileContainingImportData, fullPathToXsdFileContainingValidation);
            return companyInformationContainer.Kontoplan.Kptyp;
        }    
        
}
}
