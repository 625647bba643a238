/*
 * Wizard page where the user picks the Kontoplan for a new company: either a standard .kpl file,
 * listed under its first line, or the one of an existing exportable company. The constructor fills
 * both combo boxes, then checks the standard option. Each radio button's Checked and Unchecked
 * handlers enable or disable only its own combo box. IsValid must pass before SetWizardData, which
 * writes the chosen file path or company id into the shared wizard data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Draravo.Model;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Interfaces.Utils;
using Draravo.GUI.GuidenNyttForetag.Utils;
using Draravo.Repositories.Fendafen;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
	public partial class Sida4 : Page, ISida
	{
		private readonly IDraravoContext context;
		private readonly IKontoplanfileFinder kontoplanfileFinder;
		private readonly IFileReader fileReader;
		private readonly ICompanyRepository companyRepository;

		/// <summary>
		/// The service is used only while the company list is filled and is not kept.
		/// </summary>
		public Sida4(	ICreateCompanyService service,
									IDraravoContext context,
									IKontoplanfileFinder kontoplanfileFinder,
									IFileReader fileReader,
									ICompanyRepository companyRepository)
		{
			this.context = context;
			this.kontoplanfileFinder = kontoplanfileFinder;
			this.fileReader = fileReader;
			this.companyRepository = companyRepository;

			// Must run first, because it creates the named controls that the populate methods and
			// the radio button use.
			InitializeComponent();

			PopulateKontoplanComboBox();
			PopulateOtherCompaniesComboBox(service);

			// Set last, so the standard option is the starting choice once both lists are filled.
			rbStandardkontoplan.IsChecked = true;
		}

		/// <summary>
		/// Nothing to refresh when the page is shown, because both lists are filled once in the
		/// constructor.
		/// </summary>
		public void Activate()
		{
		}

		/// <summary>
		/// Each option's Checked and Unchecked handlers enable its combo box only while that option
		/// is checked.
		/// </summary>
		private void rbStandardkontoplan_Checked(object sender, RoutedEventArgs e)
		{
			cbKontoplan.IsEnabled = true;
		}

		private void rbStandardkontoplan_Unchecked(object sender, RoutedEventArgs e)
		{
			cbKontoplan.IsEnabled = false;
		}

		private void rbSammaKontoplanSomAnnatForetag_Checked(object sender, RoutedEventArgs e)
		{
			cbAnnatForetag.IsEnabled = true;
		}

		private void rbSammaKontoplanSomAnnatForetag_Unchecked(object sender, RoutedEventArgs e)
		{
			cbAnnatForetag.IsEnabled = false;
		}

		public bool IsValid()
		{
			// Each choice needs a selection; a standard chart is preselected when any file exists,
			// so only a missing chart file leaves the standard choice without one.
			if (rbSammaKontoplanSomAnnatForetag.IsChecked == true && cbAnnatForetag.SelectedItem == null)
			{
				MessageBox.Show("Du måste välja vilket företags kontoplan som ska användas.", "Draravo Byrå 20303",
												MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}

			if (rbStandardkontoplan.IsChecked == true && cbKontoplan.SelectedItem == null)
			{
				MessageBox.Show("Du måste välja vilken standardkontoplan som ska användas.", "Draravo Byrå 20303",
												MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return false;
			}

			return true;
		}

		public void SetWizardData(NewCompanyWizardData wizardData)
		{
			// Both fields are written on every call, and the field for the unchecked option gets
			// null.
			wizardData.StandardkontoplanFilepath = GetSelectedStandardkontoplanFilepath();
			wizardData.OtherCompanyShortName = GetSelectedCompanyShortName();
		}

		/// <summary>
		/// When the standard option is checked, a selection must already exist, which IsValid
		/// ensures; otherwise returns null.
		/// </summary>
		public string GetSelectedStandardkontoplanFilepath()
		{
			if (rbStandardkontoplan.IsChecked == true)
			{
				return ((KontoplanComboBoxItem)cbKontoplan.SelectedItem).KontoplanFileFullName;
			}

			return null;
		}

		/// <summary>
		/// Returns the selected item's CompanyId, or null when the option is unchecked or nothing
		/// is selected.
		/// </summary>
		public string GetSelectedCompanyShortName()
		{
			if (rbSammaKontoplanSomAnnatForetag.IsChecked == true)
			{
				var otherComp = ((OtherCompanyItem)cbAnnatForetag.SelectedItem);

				if (otherComp == null)
					return null;

				return otherComp.CompanyId;
			}

			return null;
		}

		private void PopulateKontoplanComboBox()
		{
			// Each file's first line becomes its display name and is paired with the full path, so
			// items can be sorted by name before they are added.
			var kontoplanFiles = kontoplanfileFinder.KontoplanFiles();
			var kplTuples = new List<KeyValuePair<string, string>>();

			foreach (var file in kontoplanFiles)
			{
				kplTuples.Add(new KeyValuePair<string, string>(GetKontoplanNameFromKplFile(file.FullName), file.FullName));
			}

			// Ordinal order compares character codes, so "Z..." sorts before "a...", and a file
			// with an empty name sorts first.
			kplTuples.Sort((x, y) => string.CompareOrdinal(x.Key, y.Key));

			foreach (var kpl in kplTuples)
			{
				cbKontoplan.Items.Add(new KontoplanComboBoxItem { KontoplanFileFullName = kpl.Value, Content = kpl.Key });
			}

			SelectDefaultStandardKontoplan();
		}

		private void PopulateOtherCompaniesComboBox(ICreateCompanyService service)
		{
			var existingCompanies = service.GetExistingExportableCompanies();

			foreach (var company in existingCompanies)
			{
				cbAnnatForetag.Items.Add(new OtherCompanyItem { CompanyId = company.Id, CompanyName = company.Name });
			}
		}

		/// <summary>
		/// Any exception while opening or reading returns "", so an unreadable file is still
		/// listed, with blank text.
		/// </summary>
		private string GetKontoplanNameFromKplFile(string fullFileName)
		{
			try
			{
				using (fileReader)
				{
					fileReader.OpenFile(fullFileName);
					return fileReader.ReadLine();
				}
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Prefers the item whose text is exactly "BAS 2026", case-sensitive; without it, the first
		/// item in sorted order is chosen.
		/// </summary>
		private void SelectDefaultStandardKontoplan()
		{
			foreach (KontoplanComboBoxItem item in cbKontoplan.Items)
			{
				if (string.CompareOrdinal((string)item.Content, "BAS 2026") == 0)
				{
					cbKontoplan.SelectedItem = item;										
					return;
				}
			}
			cbKontoplan.SelectedIndex = 0;
		}

		/// <summary>
		/// ToString supplies the combo box text: Id "ABC" and Name "Test AB" show as "ABC - Test
		/// AB".
		/// </summary>
		private class OtherCompanyItem
		{
			public string CompanyId { get; set; }
			public string CompanyName { get; set; }

			public override string ToString()
			{
				return String.Format("{0} - {1}", CompanyId, CompanyName);
			}
		}
	}
}
