/*
 * Event data that MainWindow fills when the wizard finishes: the new company's name and short
 * name, the fiscal-year start string, and a status that is 1 when creation succeeded and 0
 * otherwise.
 */
using System;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
	public class GuideCompletedEventArgs : EventArgs
	{
		public int NewCompanyCreationStatus;
		public string NewCompanyName;
		public string NewCompanyShortName;
		public string NewCompanyStartDateFiscalYear;
	}
}
