/*
 * Turns company-information XML into a CompanyInformationContainer, checks such XML against an XSD
 * string, and writes a container back out to a named file.
 */
using CompanyInformationObjects;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public interface ICompanyXmlIoHandler
    {
        CompanyInformationContainer ImportCompanyInformationFromXML(string companyInformationXML);

        void ValidateCompanyInformationXmlAgainstXsd(string companyInformationXML, string companyInformationXsd);

        void ExportCompanyInformationToXML(CompanyInformationContainer objectToSerialize, string outputFileName);
    }
}
