/*
 * Builds an account plan for a company from the context, table factory and account-plan factory,
 * and reports its KontoplansTyp.
 */
using Draravo.Repositories.Fendafen;
using Draravo.ServiceLayer.Domain.Types;

namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface IKontoplanCreator
    {
        void CreateKontoplan(string companyId, IDraravoContext context, IDraravoTableFactory tableFactory, IAccountPlanFactory accountPlanFactory, string rekarkatalog, ForetagsForm foretagsForm);

        KontoplansTyp GetKontoplansTyp();
    }
}
