/*
 * Contract for saving and loading a company's VAT account numbers through the shared company
 * information container.
 */
using CompanyInformationObjects;
using Draravo.Model;

namespace DataLayer
{
    public interface IVatAccountStorage
    {
        void SaveAllNonStandardVatAccounts(CompanyInformationContainer kontoInfoAttSpara, Company company);
        void GetAllNonStandardMomskonto(CompanyInformationContainer kontoInfoTarEmotInlastaData, Company company);
    }
}
