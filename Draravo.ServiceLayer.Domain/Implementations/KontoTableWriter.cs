/*
 * Copies every account of an imported company information container into a KONTO table supplied by
 * the caller, one row per account. The table is not disposed here; the caller owns it. Any
 * exception stops the loop and is reported under code 12024 instead of being thrown.
 */
using System;
using Draravo.Repositories.Fendafen;
using CompanyInformationObjects;

namespace Draravo.ServiceLayer.Domain.Implementations
{
  public class KontoTableWriter : IKontoTableWriter
  {
    private readonly IFatalErrorReporter fatalErrorReporter;

    public KontoTableWriter(IFatalErrorReporter fatalErrorReporter)
    {
      this.fatalErrorReporter = fatalErrorReporter;
    }

    public void WriteToKontoByRekar(IWritingDraravoTable kontoTable, CompanyInformationContainer companyInformationContainer)
    {
      try
      {
        foreach (Konto konto in companyInformationContainer.Kontoplan.Konto)
        {
          // Kontonr fills both Kontonr1 and Kontonr2. Vilbort, AvdragFoU and Sjuklon are fixed at
          // 0 and Kvantkoll at 1, whatever the source account holds.
          var kontoRow = new Model.DraravoRow()
          {
            ["Kontonr1"] = konto.Kontonr,
            ["Namn"] = konto.Namn,
            ["Typ"] = konto.Typ,
            ["NK"] = konto.NK,
            ["Momsrad"] = konto.Momsrad,
            ["REkoll"] = konto.Rekoll,
            ["Motkonto"] = konto.Motkonto,
            ["Ikonto1"] = konto.Ikonto1,
            ["Ikonto2"] = konto.Ikonto2,
            ["Kontonr2"] = konto.Kontonr,
            ["Vilbort"] = 0,
            ["Momskoll"] = konto.Momskoll,
            ["Kvantkoll"] = 1,
            ["NormSaldo"] = konto.Normsaldo,
            ["NKkont"] = konto.NKkont,
            ["AvdragFoU"] = 0,
            ["Sjuklon"] = 0
          };
          kontoTable.Add(kontoRow);
        }
      }
      catch (System.Exception exception)
      {
        fatalErrorReporter.FatalError(12024, exception.Message, FatalErrorType.Create);
      }
    }
  }
}
