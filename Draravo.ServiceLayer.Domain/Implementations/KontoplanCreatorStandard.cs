/*
 * Builds a new company's account plan from a standard plan file. It works out the plan type from
 * the file, copies the matching INI template into the first year directory as FORETAG.INI, and
 * fills KONTO.EXD with the accounts the account-plan factory reads from the same file. Each step
 * reports its own failures to the fatal-error reporter instead of throwing. The service also calls
 * GetKontoplansTyp before preparation, so the file is read for its type more than once.
 */
using System;
using System.IO;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Interfaces.Utils;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.Repositories.Fendafen;

namespace Draravo.ServiceLayer.Domain.Implementations
{
  public class KontoplanCreatorStandard : IKontoplanCreator
  {
    private readonly IFatalErrorReporter fatalErrorReporter;
    private readonly IFileReader fileReader;
    private readonly IFileSystem fileSystem;
    private readonly KontoplansInnehall kontoplansInnehall;
    private readonly string standardkontoplanFilepath;

    public KontoplanCreatorStandard(
      IFatalErrorReporter fatalErrorReporter,
      IFileReader fileReader,
      IFileSystem fileSystem,
      KontoplansInnehall kontoplansInnehall,
      string standardkontoplanFilepath)
    {
      this.fatalErrorReporter = fatalErrorReporter;
      this.fileReader = fileReader;
      this.fileSystem = fileSystem;
      this.kontoplansInnehall = kontoplansInnehall;
      this.standardkontoplanFilepath = standardkontoplanFilepath;
    }

    public void CreateKontoplan(string companyId, IDraravoContext context, IDraravoTableFactory tableFactory, IAccountPlanFactory accountPlanFactory,
      string rekarkatalog, ForetagsForm foretagsForm)
    {
      KontoplansTyp kontoplansTyp = GetKontoplansTyp();
      CreateIniFile(context, kontoplansTyp, rekarkatalog);
      CreateKontoTable(tableFactory, accountPlanFactory, rekarkatalog, foretagsForm, kontoplansTyp);
    }

    /// <summary>
    /// An empty path returns EUBas97 at once. Otherwise the plan name is taken from the second line
    /// of the file; the first line is read and discarded. If no name matches, or reading fails
    /// (reported as 12020), an informational 12021 is reported and EUBas97 is returned.
    /// </summary>
    public KontoplansTyp GetKontoplansTyp()
    {
      try
      {
        using (fileReader)
        {
          if (string.IsNullOrEmpty(standardkontoplanFilepath))
            return KontoplansTyp.EUBas97;

          fileReader.OpenFile(standardkontoplanFilepath);
          fileReader.ReadLine();
          string kontoplansNamn = fileReader.ReadLine();
          if (string.CompareOrdinal(kontoplansNamn, "BAS 2026") == 0)
            return KontoplansTyp.EUBas97;
          if (string.CompareOrdinal(kontoplansNamn, "BAS 2026 Förenklat årsbokslut K1") == 0)
            return KontoplansTyp.BasK1;
          if (string.CompareOrdinal(kontoplansNamn, "Egen") == 0)
            return KontoplansTyp.EUBas97;
        }
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12020, exception.Message, FatalErrorType.Create);
      }
      fatalErrorReporter.FatalError(12021, "Okänd kontoplanstyp", FatalErrorType.Information);
      return KontoplansTyp.EUBas97;
    }

    /// <summary>
    /// Copies the INI template for the plan type from the factory data directory without
    /// overwriting an existing FORETAG.INI. Failures are reported under 12022, including a plan
    /// type that has no template.
    /// </summary>
    private void CreateIniFile(IDraravoContext context, KontoplansTyp kontoplansTyp, string rekarkatalog)
    {
      try
      {
        string iniFilename = GetIniFilenameFromKontoplanstyp(kontoplansTyp);
        if (iniFilename != "")
        {
          fileSystem.Copy(Path.Combine(context.FactoryDataPath, iniFilename),
            Path.Combine(rekarkatalog, "FORETAG.INI"), false);
        }
        else
        {
          fileSystem.CreateFile(Path.Combine(rekarkatalog, "FORETAG.INI"));
        }
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12022, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// Adds every account the factory creates to a new KONTO.EXD built from its embedded resource.
    /// The table is disposed even if adding fails, and the error is reported under 12023.
    /// </summary>
    private void CreateKontoTable(
      IDraravoTableFactory tableFactory,
      IAccountPlanFactory accountPlanFactory,
      string rekarkatalog,
      ForetagsForm foretagsForm,
      KontoplansTyp kontoplansTyp)
    {
      try
      {
        using (IWritingDraravoTable kontoTable = tableFactory.CreateDraravoTableFromResource(
          Path.Combine(rekarkatalog, "KONTO.EXD"), "Database:KONTO"))
        {
          foreach (var konto in accountPlanFactory
            .CreateFromFile(kontoplansTyp, foretagsForm, kontoplansInnehall, standardkontoplanFilepath).Accounts)
          {
            kontoTable.Add(konto);
          }
        }
      }
      catch (Exception exception)
      {
        fatalErrorReporter.FatalError(12023, exception.Message, FatalErrorType.Create);
      }
    }

    /// <summary>
    /// Bas95 and Bas96 share one template. Any other type throws, and CreateIniFile catches and
    /// reports that exception.
    /// </summary>
    private string GetIniFilenameFromKontoplanstyp(KontoplansTyp kontoplansTyp)
    {
      switch (kontoplansTyp)
      {
        case KontoplansTyp.Bas95:
        case KontoplansTyp.Bas96:
          return "bas96.ini";
        case KontoplansTyp.EUBas97:
          return "eubas97.ini";
        case KontoplansTyp.BasK1:
          return "basK1.ini";
      }
      throw new Exception();
    }
  }
}
