/*
 * Contract for saving and loading a company's four interim account numbers through the shared
 * company information container.
 */
using CompanyInformationObjects;
using Draravo.Model;

namespace Draravo.DataLayer.DataLayer
{
    public interface IInterimskontoStorage
    {
        void SaveAllNonStandardInterimskonto(CompanyInformationContainer kontoInfoAttSpara, Company company);
        void GetAllNonStandardInterimskonto(CompanyInformationContainer kontoInfoTarEmotInlastaData, Company company);
    }
}
