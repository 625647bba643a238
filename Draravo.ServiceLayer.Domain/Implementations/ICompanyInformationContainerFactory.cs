/*
 * Interface that supplies a CompanyInformationContainer, taking no arguments.
 */
using CompanyInformationObjects;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public interface ICompanyInformationContainerFactory
    {
        CompanyInformationContainer GetCompanyInformationContainer();
    }
}
