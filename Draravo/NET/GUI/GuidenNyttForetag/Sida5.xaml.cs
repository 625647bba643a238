using System.Windows.Controls;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
	/// <summary>
	/// The last page: it asks nothing, and MainWindow's button reads "Slutför" on it.
	/// </summary>
	public partial class Sida5 : Page, ISida
	{
		public Sida5()
		{
			InitializeComponent();
		}

		public void Activate()
		{
		}

		public bool IsValid()
		{
			return true;
		}

		public void SetWizardData(NewCompanyWizardData wizardData)
		{
		}
	}
}
