/*
 * First wizard page: collects the company ID and name, and as the ID is typed limits it to letters
 * (å, ä and ö included) and digits. Through the create-company service it checks that the ID is
 * not in use and that its directory does not exist yet. MainWindow calls IsValid when Next is
 * pressed and calls ValidateCompanyId again directly when finishing.
 */
using System.Windows;
using System.Windows.Controls;
using Draravo.ServiceLayer.Domain.Interfaces;
using GenericClasses;
using Draravo.ServiceLayer.Domain.Types;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
	public partial class Sida1 : Page, ISida
	{
		private readonly ICreateCompanyService createForetagService;

		public Sida1(ICreateCompanyService createForetagService)
		{
			this.createForetagService = createForetagService;
			InitializeComponent();
		}

		#region ISida Members

		public void Activate()
		{
			tbID.Focus();
			tbID.SelectAll();
		}

		/// <summary>
		/// An empty ID shows a message, but ValidateCompanyId still runs, so a second message can
		/// follow; the name is checked only if the ID passed both checks.
		/// </summary>
		public bool IsValid()
		{
			var valid = true;
			if (string.IsNullOrEmpty(tbID.Text))
			{
				MessageBox.Show("Du måste fylla i rutan ID.", "Draravo Byrå 10002", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
				valid = false;
				tbID.Focus();
				tbID.SelectAll();
			}
			if (!ValidateCompanyId(tbID.Text))
			{
				valid = false;
			}
			if (valid && string.IsNullOrEmpty(tbForetagsnamn.Text))
			{
				MessageBox.Show("Du måste fylla i rutan Företagets namn.", "Draravo Byrå 10002", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
				valid = false;
				tbForetagsnamn.Focus();
				tbForetagsnamn.SelectAll();
			}
			return valid;
		}

		#endregion

		/// <summary>
		/// Called by MainWindow only when finishing; it copies the raw text of both boxes.
		/// </summary>
		public void SetWizardData(NewCompanyWizardData wizardData)
		{
			wizardData.CompanyId = GetID();
			wizardData.CompanyName = GetCompanyName();
		}

		/// <summary>
		/// Checks tbID's text: first whether the service reports the ID in use, then whether its
		/// directory exists. The first hit shows its own message and returns false.
		/// </summary>
		public bool ValidateCompanyId(string companyId)
		{
			if (createForetagService.IsCompanyIdInUse(tbID.Text))
			{
				MessageBox.Show("Detta företags-ID är redan upptaget. Välj ett annat.", "Draravo Byrå 20320", MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
				return false;
			}
			if (createForetagService.DoesCompanyDirectoryAlreadyExist(tbID.Text))
			{
				MessageBox.Show("Företaget kan inte läggas upp på ett korrekt sätt. Den mapp som ska innehålla företagets data kan inte skapas.\n\nFelet kan bero på att en mapp med detta namn redan finns. För att komma vidare snabbt kan du prova att ge företaget ett annat ID.", "Draravo Byrå 20306", MessageBoxButton.OK, MessageBoxImage.Hand);
				return false;
			}
			return true;
		}

		public string GetID()
		{
			return tbID.Text;
		}

		public string GetCompanyName()
		{
			return tbForetagsnamn.Text;
		}

		/// <summary>
		/// On each edit, strips characters outside the pattern and writes back both the text and
		/// the caret, which Restrict may move, so the cursor stays where the user was typing.
		/// </summary>
		private void tbID_TextChanged(object sender, TextChangedEventArgs e)
		{
			var inputString = tbID.Text;
			var inputStringCaretIndex = tbID.CaretIndex;
			AllowedCharsRestrictor.Restrict(ref inputString, ref inputStringCaretIndex, "[a-zåäöA-ZÅÄÖ0-9]");
			tbID.Text = inputString;
			tbID.CaretIndex = inputStringCaretIndex;
		}
	}
}
