/*
 * Writes the on-disk tables and directories for a newly created company: the company row in
 * FORETAG.EXD, the fiscal-year rows in REKAR.EXD, empty template tables, budget rows and
 * distribution curves. Each public method opens its own table through the table factory, fills
 * rows keyed by column name, and disposes the table at the end of a using block. Several steps
 * catch any exception and pass its message to the fatal-error reporter with a step-specific code;
 * the budget, curve and completion steps let exceptions propagate. Callers must keep the order:
 * the fiscal-year step creates the year directories, and the budget step reads KONTO.EXD, which
 * must already exist in the first year directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using Period = Draravo.ServiceLayer.Domain.Types.Period;

namespace Draravo.ServiceLayer.Domain.Implementations
{
  public class CreateCompanyDiscWriter : ICreateCompanyDiscWriter
  {
    private readonly IFatalErrorReporter fatalErrorReporter;
    private readonly IFileIO fileIO;
    private readonly IDraravoTableFactory tableFactory;

    public CreateCompanyDiscWriter(IDraravoTableFactory tableFactory, IFileIO fileIO, IFatalErrorReporter fatalErrorReporter)
    {
      this.tableFactory = tableFactory;
      this.fileIO = fileIO;
      this.fatalErrorReporter = fatalErrorReporter;
    }

    /// <summary>
    /// Creates the year's directory first and then appends its row to REKAR. Any failure is
    /// reported under code 12013 instead of being thrown, including the exception for an unknown
    /// company form from GetUppstallningsForm.
    /// </summary>
    private void CreateFiscalYear(
      IWritingDraravoTable rekarTable,
      string fiscalYearDir,
      Period rakenskapsArsStart,
      Period rakenskapsArSlut,
      Period previousYear,
      Period firstRekar,
      KontoplansTyp kontoplansTyp,
      ForetagsForm foretagsForm)
    {
      try
      {
        fileIO.CreateDirectory(fiscalYearDir);
        DraravoRow rakenskapsarsRow = CreateRakenskapsarsRow(rakenskapsArsStart, rakenskapsArSlut, previousYear, firstRekar,
          kontoplansTyp, foretagsForm);
        rekarTable.Add(rakenskapsarsRow);
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12013, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// Builds the row for an ongoing (Pagaende) year. Bokslut starts null, and Foreg_ar is null
    /// when no previous year is given, as for comparison years. Datavers is fixed at 6 and Ofullst
    /// at "N".
    /// </summary>
    private DraravoRow CreateRakenskapsarsRow(Period rakenskapsArsStart, Period rakenskapsArSlut, Period previousYear,
      Period firstRekar, KontoplansTyp kontoplansTyp, ForetagsForm foretagsForm)
    {
      DraravoRow rakenskapsarsRow = new DraravoRow();
      rakenskapsarsRow["Start_man"] = rakenskapsArsStart.Value;
      rakenskapsarsRow["Slut_man"] = rakenskapsArSlut.Value;
      rakenskapsarsRow["Bokslut"] = null;
      rakenskapsarsRow["Status"] = (short) ArsStatus.Pagaende;
      rakenskapsarsRow["Foreg_ar"] = previousYear != null ? previousYear.Value : (object) null;
      rakenskapsarsRow["Forsta_ar"] = firstRekar.Value;
      rakenskapsarsRow["Ofullst"] = "N";
      rakenskapsarsRow["Datavers"] = 6;
      rakenskapsarsRow["Uppform"] = (short) GetUppstallningsForm(foretagsForm, rakenskapsArsStart, rakenskapsArSlut);
      rakenskapsarsRow["Kptyp"] = (short) kontoplansTyp;
      return rakenskapsarsRow;
    }

    /// <summary>
    /// Chooses the presentation form from the year's period values. An end value below 9712 gives
    /// BFL for every company form; otherwise the start value is compared with a threshold for each
    /// form. Example: an AktieBolag year starting at 10801 gets K2, and one starting at 10712 gets
    /// ARL. Forms not listed throw ForetagsConfigurationException.
    /// </summary>
    private Uppstallningsform GetUppstallningsForm(ForetagsForm foretagsForm, Period rakenskapsArsStart, Period rakenskapsArSlut)
    {
      if (rakenskapsArSlut.Value < 9712)
      {
        return Uppstallningsform.BFL;
      }

      switch (foretagsForm)
      {
        case ForetagsForm.AktieBolag:
          if (rakenskapsArsStart.Value >= 10801)
            return Uppstallningsform.K2;
          return Uppstallningsform.ARL;
        case ForetagsForm.EkonomiskForening:
          if (rakenskapsArsStart.Value >= 10901)
            return Uppstallningsform.K2;
          return Uppstallningsform.ARL;
        // The K1 check runs first, so an EnskildFirma start of 10701 or later gives K1, a start
        // below 10001 gives BFL, and anything between, such as 10500, gives ARL.
        case ForetagsForm.EnskildFirma:
          if (rakenskapsArsStart.Value >= 10701)
            return Uppstallningsform.K1;
          if (rakenskapsArsStart.Value < 10001)
            return Uppstallningsform.BFL;
          return Uppstallningsform.ARL;
        case ForetagsForm.Handelsbolag:
        case ForetagsForm.KommanditBolag:
        case ForetagsForm.EnkeltBolag:
        case ForetagsForm.Stiftelse:
          if (rakenskapsArsStart.Value < 10001)
            return Uppstallningsform.BFL;
          return Uppstallningsform.ARL;
        case ForetagsForm.IdeellForening:
          if (rakenskapsArsStart.Value < 10101)
            return Uppstallningsform.BFL;
          return Uppstallningsform.ARL;
        case ForetagsForm.Ingen:
          return Uppstallningsform.ARL;
        default:
          throw new ForetagsConfigurationException("Kan inte räkna ut uppställningsform för företaget");
      }
    }

    /// <summary>
    /// Reuses the normal row builder with no previous year, then overrides Status to Jemfar to mark
    /// the row as a comparison year. Failures are reported under 12014.
    /// </summary>
    private void CreateComparisonYear(
      IWritingDraravoTable rekarTable,
      Period rakenskapsArsStart,
      Period rakenskapsArSlut,
      Period firstRekar,
      KontoplansTyp kontoplansTyp,
      ForetagsForm foretagsForm)
    {
      try
      {
        DraravoRow rakenskapsarsRow = CreateRakenskapsarsRow(rakenskapsArsStart, rakenskapsArSlut, null, firstRekar,
          kontoplansTyp, foretagsForm);
        rakenskapsarsRow["Status"] = (short) ArsStatus.Jemfar;
        rekarTable.Add(rakenskapsarsRow);
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12014, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// Reads the account table of the first year directory and writes two budget sets into
    /// BUDGET.EXD in that same directory: one for the first year and one for the year after it.
    /// KONTO.EXD must exist before this runs.
    /// </summary>
    public void GenerateBudgetForOpenFiscalYears(Period fiscalYearStart, Period fiscalYearEnd, string rekarkatalog)
    {
      IReadingDraravoTable kontoTable = tableFactory.CreateDraravoTable(Path.Combine(rekarkatalog, "KONTO.EXD"),
        true);

      // Keeps only accounts whose Typ is neither ResultatRakning nor BalansRakning. The query is
      // lazy, so it is enumerated once in each AddBudgetRowsToTable call.
      IEnumerable<DraravoRow> kontoRows = kontoTable.Rows()
        .Where(f => (KontoTyp)f["Typ"] != KontoTyp.ResultatRakning && (KontoTyp)f["Typ"] != KontoTyp.BalansRakning);

      using (IWritingDraravoTable budgetTable = tableFactory.CreateDraravoTableFromResource(Path.Combine(rekarkatalog, "BUDGET.EXD"),
        "Database:BUDGET"))
      {
        AddBudgetRowsToTable(fiscalYearStart, budgetTable, kontoRows);
        // The month after the first year's end is the start of the second year, so Rekar in these
        // rows identifies that year.
        AddBudgetRowsToTable(fiscalYearEnd.AddMonths(1), budgetTable, kontoRows);
      }
    }

    /// <summary>
    /// Adds one row per account, sorted by Kontonr1, under budget number 1 with even distribution
    /// (JEMN_FORDELN). All eighteen monthly amounts B1..B18 are left null. An empty account list
    /// adds no rows.
    /// </summary>
    private static void AddBudgetRowsToTable(Period fiscalYearStart, IWritingDraravoTable budgetTable,
      IEnumerable<DraravoRow> kontoTable)
    {
      foreach (DraravoRow kontoRow in kontoTable.ToList().OrderBy(f=>f["Kontonr1"]))
      {
        DraravoRow budgetRow = new DraravoRow();
        budgetRow["Rekar"] = fiscalYearStart.Value;
        budgetRow["Budgetnr"] = 1;
        budgetRow["Kontonr1"] = kontoRow["Kontonr1"];
        budgetRow["Kontonr2"] = kontoRow["Kontonr2"];
        budgetRow["Dim"] = 0;
        budgetRow["Spec"] = "";
        budgetRow["Budget"] = null;
        budgetRow["Fordeln"] = (short) Fordelning.JEMN_FORDELN;
        for (int index = 1; index <= 18; ++index)
          budgetRow["B" + index.ToString()] = null;
        budgetTable.Add(budgetRow);
      }
    }

    /// <summary>
    /// Writes four curve rows keyed "1" to "4". Months up to lengd get weight 1 and the later
    /// months up to 18 stay null. With lengd 12, T1..T12 are 1 and T13..T18 are null. A lengd of 18
    /// or more fills every column, and zero or less fills none.
    /// </summary>
    private void GenerateCurves(string dirPath, int lengd)
    {
      using (IWritingDraravoTable writingDraravoTable = tableFactory.CreateDraravoTableFromResource(
        Path.Combine(dirPath, "KURVOR.EXD"),
        "Database:KURVOR"))
      {
        for (char index = '1'; index <= '4'; ++index)
        {
          DraravoRow draravoRow = new DraravoRow();
          draravoRow["Kort"] = "" + index;
          draravoRow["Beskrivn"] = null;
          for (int month = 1; month <= 18; ++month)
          {
            if (month <= lengd)
              draravoRow["T" + month.ToString()] = 1m;
            else
              draravoRow["T" + month.ToString()] = null;
          }
          writingDraravoTable.Add(draravoRow);
        }
      }
    }

    /// <summary>
    /// Writes the year rows into REKAR.EXD in the company directory. The first year always gets a
    /// row. The second year and the optional comparison year are added only when there is no
    /// educational licence. Every row written shares the first year's start as Forsta_ar.
    /// </summary>
    public void CreateFiscalYears(
      string foretagskatalog,
      string rekarkatalog,
      string rekarkatalog2,
      Period rakenskapsArsStart,
      Period rakenskapsArSlut,
      Period rekar2Start,
      Period previousYear,
      KontoplansTyp kontoplansTyp,
      ForetagsForm foretagsForm,
      bool isEducationalLicence)
    {
      try
      {
        Period firstRekar = rakenskapsArsStart;
        using (IWritingDraravoTable rekarTable =
          tableFactory.CreateDraravoTableFromResource(
            Path.Combine(foretagskatalog, "REKAR.EXD"), "Database:REKAR"))
        {
          CreateFiscalYear(rekarTable, rekarkatalog, rakenskapsArsStart, rakenskapsArSlut, previousYear, firstRekar,
            kontoplansTyp, foretagsForm);
          if (!isEducationalLicence)
          {
            // AddMonths(11) makes the second year twelve months long, counting both ends. The
            // first year is passed as its previous year.
            Period rekar2Slut = rekar2Start.AddMonths(11);
            CreateFiscalYear(rekarTable, rekarkatalog2, rekar2Start, rekar2Slut, rakenskapsArsStart, firstRekar,
              kontoplansTyp, foretagsForm);
            // A null or zero previous year means there is no comparison year. Otherwise the
            // comparison row runs from previousYear up to the month before the first year starts.
            if (previousYear != null
                && previousYear.Value != 0)
            {
              CreateComparisonYear(rekarTable, previousYear, rakenskapsArsStart.PreviousMonth(),
                firstRekar, kontoplansTyp, foretagsForm);
            }
          }
        }
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12010, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// Creating each table from its embedded resource and disposing it at once leaves one empty
    /// table file per name in the first year directory. The second directory gets only PERIOD, and
    /// only when its path is non-empty; the service passes null for educational licences.
    /// </summary>
    public void CreateEmptyTables(string rekarKatalog, string rekarKatalog2)
    {
      try
      {
        new[]
        {
          "ARTIKEL", "AUTOKONT", "BETKAND", "BSETT", "DHUVUD", "DRAD", "FORTECKN", "FORTPOST", "FOTRANS", "GRUNDBOK",
          "KONTER", "KST", "KUND", "KUNDFAKT", "KVITKAND", "KVITTN", "L2KONTER", "LEV", "LEVFAKT", "MOMS", "PAK", "PERIOD",
          "PERSALDO", "PROJEKT", "RADTEXT", "SRUDEF", "UPAK", "UPAKRAD", "VALUTA", "VER"
        }
          .Each(tableName =>
          {
            using (
              tableFactory.CreateDraravoTableFromResource(
                Path.Combine(rekarKatalog, tableName + ".EXD"),
                "Database:" + tableName))
            {
            }
          });

        if (!string.IsNullOrEmpty(rekarKatalog2))
        {
          new[]
          {
            "PERIOD"
          }
            .Each(tableName =>
            {
              using (
                tableFactory.CreateDraravoTableFromResource(
                  Path.Combine(rekarKatalog2, tableName + ".EXD"),
                  "Database:" + tableName))
              {
              }
            });
        }
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12011, exception.Message, FatalErrorType.Create);
      }
    }

    public void GenerateCurvesForAllFiscalYears(Period rakenskapsArsStart, Period rakenskapsArSlut, string rekarkatalog,
      string rekarkatalog2, bool isEducationalLicense)
    {
      // Inclusive month count: a year from January to December gives 11 months apart + 1 = 12.
      // The second year always has 12 months.
      int lengd = rakenskapsArsStart.MonthsApart(rakenskapsArSlut) + 1;
      GenerateCurves(rekarkatalog, lengd);
      // Skipping the second year here matches CreateFiscalYears, which creates no second year
      // directory under an educational licence.
      if (!isEducationalLicense)
        GenerateCurves(rekarkatalog2, 12);
    }

    /// <summary>
    /// Appends the company row to FORETAG.EXD under the data root with Ofullst "J".
    /// CompanyIsFinished later updates the row for the same id. Failures are reported under 12012.
    /// </summary>
    public void WriteCompanyToDb(
      string dataRootPath,
      string companyName,
      string companyId,
      string orgNr,
      ForetagsForm foretagsForm)
    {
      try
      {
        using (IWritingDraravoTable table =
          tableFactory.CreateDraravoTableForWriting(Path.Combine(dataRootPath, "FORETAG.EXD")))
        {
          DraravoRow draravoRow = new DraravoRow();
          draravoRow["Kortnamn"] = companyId;
          draravoRow["Namn"] = companyName;
          draravoRow["Ofullst"] = "J";
          draravoRow["Orgnr"] = orgNr;
          draravoRow["Fform"] = (short) foretagsForm;
          draravoRow["R2syst"] = "J";
          draravoRow["L2syst"] = "N";
          table.Add(draravoRow);
        }
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12012, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// There is no try/catch here, so a failure propagates to the caller.
    /// </summary>
    public void CompanyIsFinished(string dataRootPath, string companyId)
    {
      using (IWritingDraravoTable writingDraravoTable =
        tableFactory.CreateDraravoTableForWriting(Path.Combine(dataRootPath, "FORETAG.EXD")))
      {
        writingDraravoTable.SetForetagStatusToCompleted(companyId);
      }
    }
  }
}
