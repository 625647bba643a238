/*
 * Orchestrates creating a company and answers lookups about existing companies. CreateCompany
 * derives the company directory and the two year directories from the data root, the company id
 * and the period strings. It then runs three stages in order: preparation through the disc writer,
 * account-plan creation through the supplied IKontoplanCreator, and the finishing steps. If an
 * exception escapes, the whole company directory is deleted and the error is reported under 12015.
 * The lookup methods report failures and return a default value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draravo.Model;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;
using Period = Draravo.ServiceLayer.Domain.Types.Period;
using Draravo.Repositories.Fendafen;

namespace Draravo.ServiceLayer.Domain.Implementations
{
  public class CreateCompanyService : ICreateCompanyService
  {
    private readonly IAccountPlanFactory accountPlanFactory;
    private readonly ICompanyRepository companyRepository;
    private readonly IDraravoContext context;
    private readonly ICreateCompanyDiscWriter createCompanyDiscWriter;
    private readonly IFatalErrorReporter fatalErrorReporter;
    private readonly IFileIO fileIO;
    private readonly IDraravoTableFactory tableFactory;
    private readonly IDraravoTransactionAdapterFactory transactionFactory;

    public CreateCompanyService(
      IDraravoContext context,
      IDraravoTableFactory tableFactory,
      IAccountPlanFactory accountPlanFactory,
      IDraravoTransactionAdapterFactory transactionFactory,
      IFileIO fileIO,
      IFatalErrorReporter fatalErrorReporter,
      ICreateCompanyDiscWriter createCompanyDiscWriter,
      ICompanyRepository companyRepository)
    {
      this.context = context;
      this.tableFactory = tableFactory;
      this.accountPlanFactory = accountPlanFactory;
      this.transactionFactory = transactionFactory;
      this.fileIO = fileIO;
      this.fatalErrorReporter = fatalErrorReporter;
      this.createCompanyDiscWriter = createCompanyDiscWriter;
      this.companyRepository = companyRepository;
    }

    public void CreateCompany(string companyName, string companyId, string orgNr, Period rakenskapsArsStart,
      Period rakenskapsArSlut, Period previousYear, ForetagsForm foretagsForm, IKontoplanCreator kontoplanCreator)
    {
      // The second year starts the month after the first one ends. Its directory name comes from
      // that period's ToString.
      Period rakenskapsArStart2 = rakenskapsArSlut.AddMonths(1);
      string foretagskatalog = Path.Combine(context.DataRoot, companyId);
      string rekarkatalog = Path.Combine(foretagskatalog, rakenskapsArsStart.ToString());
      string rekarkatalog2 = Path.Combine(foretagskatalog, rakenskapsArStart2.ToString());

      try
      {
        PrepareNewCompany(
          foretagskatalog,
          rekarkatalog,
          rekarkatalog2,
          rakenskapsArsStart,
          rakenskapsArSlut,
          rakenskapsArStart2,
          previousYear,
          kontoplanCreator.GetKontoplansTyp(),
          companyName,
          companyId,
          orgNr,
          foretagsForm);
        // The creator writes into rekarkatalog, which CreateFiscalYears has already created. It
        // must run before FinishNewCompany, because the budget step reads the KONTO.EXD it
        // produces.
        kontoplanCreator.CreateKontoplan(companyId, context, tableFactory, accountPlanFactory, rekarkatalog, foretagsForm);
        FinishNewCompany(rekarkatalog, rekarkatalog2, rakenskapsArsStart, rakenskapsArSlut, companyId);
      }
      catch (Exception exception)
      {
        // Om vi fick problem under skapandet så tar vi bort företagskatalogen
        if (Directory.Exists(foretagskatalog))
          Directory.Delete(foretagskatalog, true);
        fatalErrorReporter.FatalError(12015, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// Scans every row of FORETAG.EXD for an exact, case-sensitive Kortnamn match. If reading
    /// fails, the error is reported and false is returned.
    /// </summary>
    public bool IsCompanyIdInUse(string companyId)
    {
      bool result = false;
      try
      {
        result = tableFactory.CreateDraravoTable(Path.Combine(context.DataRoot, "FORETAG.EXD"),
          true).Rows().Any(f => (string) f["Kortnamn"] == companyId);
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12016, exception.Message, FatalErrorType.Create);
      }
      return result;
    }

    public bool DoesCompanyDirectoryAlreadyExist(string companyId)
    {
      bool result = false;
      // An empty id would make Path.Combine return the data root itself, which exists, so an empty
      // id is rejected first.
      if (string.IsNullOrEmpty(companyId))
        return false;
      try
      {
        result = Directory.Exists(Path.Combine(context.DataRoot, companyId));
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12017, exception.Message,
          FatalErrorType.Create);
      }
      return result;
    }

    public IEnumerable<Company> GetExistingExportableCompanies()
    {
      try
      {
        // Returns only companies whose Ofullst flag is false. ToList runs the query inside the
        // try, so repository errors are caught here. On failure the method returns null, not an
        // empty list.
        return companyRepository.GetAll().Where(company => !company.Ofullst).ToList();
      }
      catch (Exception ex)
      {
        fatalErrorReporter.FatalError(12018, ex.Message, FatalErrorType.Create);
        return null;
      }
    }

    public bool IsEducationalLicence()
    {
      return context.IsEducationalLicence;
    }

    /// <summary>
    /// WriteCompanyToDb runs before the company directory is created, so the FORETAG.EXD row exists
    /// first. Under an educational licence the second directory is passed as null, so
    /// CreateEmptyTables skips it.
    /// </summary>
    private void PrepareNewCompany(
      string foretagskatalog,
      string rekarkatalog,
      string rekarkatalog2,
      Period rakenskapsArsStart,
      Period rakenskapsArSlut,
      Period rekar2Start,
      Period previousYear,
      KontoplansTyp kontoplansTyp,
      string companyName,
      string companyId,
      string orgNr,
      ForetagsForm foretagsForm)
    {
      createCompanyDiscWriter.WriteCompanyToDb(context.DataRoot, companyName, companyId, orgNr, foretagsForm);
      try
      {
        fileIO.CreateDirectory(foretagskatalog);
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12019, exception.Message, FatalErrorType.Create);
      }
      createCompanyDiscWriter.CreateFiscalYears(foretagskatalog, rekarkatalog, rekarkatalog2, rakenskapsArsStart,
            rakenskapsArSlut, rekar2Start, previousYear, kontoplansTyp, foretagsForm, context.IsEducationalLicence);
      createCompanyDiscWriter.CreateEmptyTables(rekarkatalog, context.IsEducationalLicence ? null : rekarkatalog2);
    }

    /// <summary>
    /// Budget and curves are written first, and CompanyIsFinished runs last.
    /// </summary>
    private void FinishNewCompany(string rekarkatalog, string rekarkatalog2, Period rakenskapsArsStart,
      Period rakenskapsArSlut, string companyId)
    {
      createCompanyDiscWriter.GenerateBudgetForOpenFiscalYears(rakenskapsArsStart,
        rakenskapsArSlut, rekarkatalog);
      createCompanyDiscWriter.GenerateCurvesForAllFiscalYears(rakenskapsArsStart,
        rakenskapsArSlut, rekarkatalog, rekarkatalog2,
         context.IsEducationalLicence);

      createCompanyDiscWriter.CompanyIsFinished(context.DataRoot, companyId);
    }
  }
}
