/*
 * Creates the account plan by importing a company information XML file instead of reading a
 * standard plan. Both the plan type and the plan contents come from the importer. The importer is
 * given the file name from the constructor and the schema file found in the running application's
 * startup directory. CreateKontoplan uses only the company id and the year directory and ignores
 * its other arguments.
 */
using System.IO;
using System.Windows.Forms;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.Repositories.Fendafen;

namespace Draravo.ServiceLayer.Domain.Implementations
{
  public class KontoplanCreatorXml : IKontoplanCreator
  {
    private readonly string filename;
    private readonly ICompanyInformationImporter importer;

    public KontoplanCreatorXml(string filename, ICompanyInformationImporter importer)
    {
      this.filename = filename;
      this.importer = importer;
    }

    private string GetPathToXsdFile()
    {
      return Path.Combine(Application.StartupPath, "DraravoCompanyInformation.xsd");
    }

    public void CreateKontoplan(string companyId, IDraravoContext context, IDraravoTableFactory tableFactory, IAccountPlanFactory accountPlanFactory,
      string rekarkatalog, ForetagsForm foretagsForm)
    {
      string xsdPath = GetPathToXsdFile();
      importer.ImportCompanyInformation(companyId, filename,
        rekarkatalog, xsdPath);
    }

    /// <summary>
    /// The importer's value is cast directly to KontoplansTyp with no range check.
    /// </summary>
    public KontoplansTyp GetKontoplansTyp()
    {
      return (KontoplansTyp) importer.ImportKontoplanTyp(filename, GetPathToXsdFile());
    }
  }
}
