/*
 * Builds an IAccountPlan from a file path, plus plan type, company form and content choice.
 */
using Draravo.ServiceLayer.Domain.Types;

namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface IAccountPlanFactory
    {
        IAccountPlan CreateFromFile(KontoplansTyp kontoplansTyp, ForetagsForm foretagsForm, KontoplansInnehall kontoplansInnehall, string standardkontoplanFilepath);
    }
}
