/*
 * Looks up companies, either a single one by id or all of them.
 */
using System.Collections.Generic;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public interface ICompanyRepository
    {
        Company Get(string companyId);
        IEnumerable<Company> GetAll();
    }
}
