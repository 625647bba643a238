/*
 * Holds the values collected across the new-company wizard pages; Sida4 writes the two Kontoplan
 * fields, each null unless its option is checked.
 */
using Draravo.ServiceLayer.Domain.Types;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
	public class NewCompanyWizardData
  {
		public string OrgNr { get; set; }

		public string CompanyId { get; set; }
		public string CompanyName { get; set; }
	  public ForetagsForm ForetagsForm { get; set; }

		public Period StartDate { get; set; }
		public Period EndDate { get; set; }
		public Period StartDatePreviousYear { get; set; }

		public string StandardkontoplanFilepath { get; set; }
		public string OtherCompanyShortName { get; set; }
	}
}
