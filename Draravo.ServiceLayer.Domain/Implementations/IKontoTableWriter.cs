/*
 * Writes data from a CompanyInformationContainer into a caller-supplied IWritingDraravoTable.
 */
using CompanyInformationObjects;

using Draravo.Repositories.Fendafen;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public interface IKontoTableWriter
    {
        void WriteToKontoByRekar(IWritingDraravoTable kontoTable, CompanyInformationContainer companyInformationFromXML);
    }
}
