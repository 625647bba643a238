/*
 * Writes a new company to disc: fiscal years across two directories, empty tables, budgets,
 * curves, a database entry and a finished mark. An educational-licence flag is passed to both
 * fiscal-year and curve creation, and both database calls take a data root plus company id.
 */
using Draravo.ServiceLayer.Domain.Types;

namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface ICreateCompanyDiscWriter
    {
        void CreateFiscalYears(string foretagskatalog, string rekarkatalog, string rekarkatalog2, Period rakenskapsArsStart, Period rakenskapsArSlut, Period rekar2Start, Period previousYear, KontoplansTyp kontoplansTyp, ForetagsForm foretagsForm, bool isEducationalLicence);

        void CreateEmptyTables(string rekarKatalog, string rekarKatalog2);

        void GenerateBudgetForOpenFiscalYears(Period fiscalYearStart, Period fiscalYearEnd, string rekarkatalog);

        void GenerateCurvesForAllFiscalYears(Period rakenskapsArsStart, Period rakenskapsArSlut, string rekarkatalog, string rekarkatalog2, bool isEducationalLicense);

        void WriteCompanyToDb(string dataRootPath, string companyName, string companyId, string orgNr, ForetagsForm foretagsForm);

        void CompanyIsFinished(string dataRootPath, string companyId);
    }
}
