/*
 * Imports company data from an XML file checked against an XSD, and reads a plan type from such a
 * file as a short.
 */
namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface ICompanyInformationImporter
    {
        void ImportCompanyInformation(string companyNameReceivingImportedData, string fullPathToXmlFileContainingImportData, string rekarKatalog, string fullPathToXsdFileContainingValidation);

        short ImportKontoplanTyp(string fullPathToXmlFileContainingImportData, string fullPathToXsdFileContainingValidation);
    }
}
