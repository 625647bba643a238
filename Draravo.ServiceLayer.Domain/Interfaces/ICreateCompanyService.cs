/*
 * Creates a company from name, id, orgNr, period bounds and form, using a supplied
 * IKontoplanCreator. It also checks id and directory clashes, lists exportable companies and
 * reports the educational licence. Period is aliased to the Domain.Types type.
 */
using System.Collections.Generic;
using Draravo.Model;
using Draravo.ServiceLayer.Domain.Types;
using Period = Draravo.ServiceLayer.Domain.Types.Period;

namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface ICreateCompanyService
    {
        void CreateCompany(string companyName, string companyId, string orgNr, Period rakenskapsArsStart, Period rakenskapsArSlut, Period previousYear, ForetagsForm foretagsForm, IKontoplanCreator kontoplanCreator);

        bool IsCompanyIdInUse(string id);

        bool DoesCompanyDirectoryAlreadyExist(string companyId);

        IEnumerable<Company> GetExistingExportableCompanies();

        bool IsEducationalLicence();
    }
}
