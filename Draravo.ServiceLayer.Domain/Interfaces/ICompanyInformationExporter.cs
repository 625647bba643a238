/*
 * Exports one company, chosen by id, into a given XML file.
 */
namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface ICompanyInformationExporter
    {
        void ExportCompanyInformation(string companyId, string xmlFileReceivingExportData);
    }
}
