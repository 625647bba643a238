/*
 * Second wizard page: picks the legal form from a combo box and takes an organisation number,
 * which is limited to digits and hyphens as it is typed. The number is checked through Orgnr and
 * rewritten in its formatted form both when focus leaves the box and when Next is pressed. Only
 * the Next path reports errors, and it does so with the validation dictionary's last message.
 * SetWizardData then passes the formatted text and the form chosen by index on to the shared
 * wizard data.
 */
using System.Windows;
using System.Windows.Controls;
using Draravo.ServiceLayer.Domain.Types;
using GenericClasses;
using Sputnik.Utils;
using Sputnik.Utils.Validation;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
    public partial class Sida2 : Page, ISida
    {
        public Sida2()
        {
            InitializeComponent();
        }

        #region ISida Members

        public void Activate()
        {
            cbForetagsform.Focus();
        }

        /// <summary>
        /// Only the organisation number is validated; the legal form is taken as selected.
        /// </summary>
        public bool IsValid()
        {
            if (!ValidateOrgNr())
            {
                tbOrgNr.Focus();
                tbOrgNr.SelectAll();
                return false;
            }
            return true;
        }

        public void SetWizardData(NewCompanyWizardData wizardData)
        {
            wizardData.ForetagsForm = GetForetagsForm();
            wizardData.OrgNr = GetOrgNr();
        }

        #endregion

        /// <summary>
        /// Uses a new dictionary on each call, so LastErrorMessage belongs to this check. On
        /// success the box is overwritten with the formatted number, and SetWizardData copies that
        /// version.
        /// </summary>
        private bool ValidateOrgNr()
        {
            var validationDictionary = new DefaultValidationDictionary();
            var orgnr = new Orgnr(validationDictionary);
            if (orgnr.ValidateOrgnr(tbOrgNr.Text))
            {
                tbOrgNr.Text = orgnr.FormatOrgnr(tbOrgNr.Text);
                return true;
            }
            MessageBox.Show("Felaktigt organisationsnummer.\n\n" + validationDictionary.LastErrorMessage, "Draravo Byrå 20311", MessageBoxButton.OK,
                MessageBoxImage.Exclamation);
            return false;
        }

        /// <summary>
        /// The array order must match the combo box's item order; for example SelectedIndex 5 gives
        /// TradingCompanyWithVat, which MainWindow pairs with the Stor account plan. With no
        /// selection SelectedIndex is -1 and the array lookup throws.
        /// </summary>
        public ForetagsForm GetForetagsForm()
        {
            var foretagsform = new[]
                                   {
                                       ForetagsForm.EnskildFirma,
                                       ForetagsForm.AktieBolag,
                                       ForetagsForm.EkonomiskForening,
                                       ForetagsForm.Stiftelse,
                                       ForetagsForm.IdeellForening,
                                       ForetagsForm.TradingCompanyWithVat,
                                       ForetagsForm.Handelsbolag,
                                       ForetagsForm.KommanditBolag,
                                       ForetagsForm.Export
                                   };
            return foretagsform[cbForetagsform.SelectedIndex];
        }

        public string GetOrgNr()
        {
            return tbOrgNr.Text;
        }

        /// <summary>
        /// Filters each edit down to digits and hyphens, then writes back the text and the adjusted
        /// caret so the cursor stays in place.
        /// </summary>
        private void tbOrgNr_TextChanged(object sender, TextChangedEventArgs e)
        {
            var inputString = tbOrgNr.Text;
            var inputStringCaretIndex = tbOrgNr.CaretIndex;
            AllowedCharsRestrictor.Restrict(ref inputString, ref inputStringCaretIndex, "(\\d|-)");
            tbOrgNr.Text = inputString;
            tbOrgNr.CaretIndex = inputStringCaretIndex;
        }

        /// <summary>
        /// Silent variant of ValidateOrgNr: formats valid input and leaves invalid input for Next
        /// to report.
        /// </summary>
        private void tbOrgNr_LostFocus(object sender, RoutedEventArgs e)
        {
            var orgnr = new Orgnr(new DefaultValidationDictionary());
            if (orgnr.ValidateOrgnr(tbOrgNr.Text))
            {
                tbOrgNr.Text = orgnr.FormatOrgnr(tbOrgNr.Text);
            }
        }
    }
}
