/*
 * Runs one page of a new-company wizard where the user sets the fiscal year as four-digit
 * year-and-month strings: a start month, an end month, and the start month of the previous fiscal
 * year. Radio buttons choose whether the end month and the previous start month are computed from
 * the start month or typed in by hand. UpdateEndMonth and UpdateStartMonthPrev refill the computed
 * boxes whenever the start month or a radio choice changes. The wizard calls IsValid, which checks
 * the fields in order and stops at the first failure with a message. It then calls SetWizardData,
 * which copies the three values into the wizard data as Period objects.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.ServiceLayer.Domain.Types;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
    /// <summary>
    /// Interaction logic for Sida3.xaml
    /// </summary>
    public partial class Sida3 : Page, ISida
    {        
        /// <summary>
        /// Only used in the constructor, to ask whether the licence is educational.
        /// </summary>
        readonly ICreateCompanyService createForetagService;

        #region Construktor, sätt default-värden mm

        /// <summary>
        /// Sets the default start month, selects the 12-month options for both radio groups, then
        /// fills the derived end month and previous start month from that start month.
        /// </summary>
        public Sida3(ICreateCompanyService createForetagService)
        {
            this.createForetagService = createForetagService;
            InitializeComponent();

            // With an educational licence the start month is a fixed value and the box is
            // disabled, so the user cannot change it.
            if (createForetagService.IsEducationalLicence())
            {
                // Skolan har krav på detta år
                tbStartManad.Text = "2601";
                tbStartManad.IsEnabled = false;
            }
            else
            {
                // The last two digits of the current year followed by month 01, giving January of
                // this year in the same year-and-month form.
                tbStartManad.Text = (DateTime.Now.Year % 100) + "01";
            }

            rbLangd12Man.IsChecked = true;
            UpdateEndMonth();

            rbLangd12ManForeg.IsChecked = true;
            UpdateStartMonthPrev();
        }

        /// <summary>
        /// Focuses the start month box and selects its text so the first keystroke replaces the
        /// whole value.
        /// </summary>
        public void Activate()
        {
            this.tbStartManad.Focus();
            this.tbStartManad.SelectAll();
        }
        #endregion

        #region Radiogroup foe längd på räkenskapsåret
        private void rbLangd12Man_Checked(object sender, RoutedEventArgs e)
        {
            UpdateEndMonth();
        }

        /// <summary>
        /// UpdateEndMonth changes nothing unless the 12-month option is checked, so this call only
        /// has an effect in that case.
        /// </summary>
        private void rbLangd12Man_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateEndMonth();
        }

        /// <summary>
        /// A custom length makes the end month a manual field, so the computed value is cleared and
        /// the box is unlocked.
        /// </summary>
        private void rbAnnanLangd_Checked(object sender, RoutedEventArgs e)
        {
            tbSlutManad.IsEnabled = true;
            tbSlutManad.Text = "";
        }

        /// <summary>
        /// Locks the end month box again and lets UpdateEndMonth recompute it if the 12-month
        /// option is now checked.
        /// </summary>
        private void rbAnnanLangd_Unchecked(object sender, RoutedEventArgs e)
        {
            tbSlutManad.IsEnabled = false;
            UpdateEndMonth();
        }
        #endregion

        #region Radiogroup för längd på räkenskapsåret som ska föranda
        /// <summary>
        /// Refills the previous year's start month from the current start month.
        /// </summary>
        private void rbLangd12ManForeg_Checked(object sender, RoutedEventArgs e)
        {
            UpdateStartMonthPrev();
        }

        /// <summary>
        /// Unlocks the previous year's start month box and clears it for manual entry.
        /// </summary>
        private void rbAnnanLangdForeg_Checked(object sender, RoutedEventArgs e)
        {
            tbStartManadForeg.IsEnabled = true;
            tbStartManadForeg.Text = "";
        }

        /// <summary>
        /// Locks the box but leaves its text as it is.
        /// </summary>
        private void rbAnnanLangdForeg_Unchecked(object sender, RoutedEventArgs e)
        {
            tbStartManadForeg.IsEnabled = false;
        }

        /// <summary>
        /// Clearing the text is enough here, because GetStartMonthPrevYear returns null whenever
        /// this option is checked.
        /// </summary>
        private void rbIngetForegaende_Checked(object sender, RoutedEventArgs e)
        {
            tbStartManadForeg.Text = "";
        }
        #endregion
        /// <summary>
        /// Derived fields are refreshed only when the start box loses focus, not on each keystroke,
        /// so half-typed values are never used in the calculation.
        /// </summary>
        private void tbStartManad_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateEndMonth();
            UpdateStartMonthPrev();
        }

        /// <summary>
        /// Fills the end month only for the 12-month option. An invalid start month leaves the end
        /// month empty.
        /// </summary>
        private void UpdateEndMonth()
        {
            if (rbLangd12Man.IsChecked == true)
            {
                // Beräkna slutmånaden automatiskt
                if (DateIsValid(tbStartManad.Text))
                {
                    int manaderSince1900 = ConvertDateToMonthsSinceYear1900(tbStartManad.Text);
                    // Adding 11 months lands on the last month of a 12-month year. For "2407":
                    // 1488 + 7 = 1495, plus 11 gives 1506.
                    manaderSince1900 += 11; // Lägg på 11 månader på startmånaden, så att vi kommer till slutmånaden

                    // Subtracting 1 first keeps December in its own year rather than rolling over
                    // to month 0 of the next year. For "2401": 1489 + 11 = 1500, and (1500 - 1) /
                    // 12 = 124, so the month left is 1500 - 1488 = 12.
                    int slutar = (manaderSince1900 - 1) / 12; // Slutår, efter 1900
                    manaderSince1900 -= (slutar * 12); // Eliminera helaåren från antalet månader

                    // Removes the century offset added for years below 60, so 124 becomes 24.
                    if (slutar >= 100)
                        slutar -= 100; // Eliminera eventuellt år >= 2000

                    // Pads year and month to two digits each, so year 124 and month 12 becomes
                    // "2412".
                    tbSlutManad.Text = String.Format("{0:00}{1:00}", slutar, manaderSince1900);
                }
                else
                {
                    // Datumet är inte korrekt ifyllt, låt slutmånaden vara tom
                    tbSlutManad.Text = "";
                }
            }
        }

        /// <summary>
        /// Fills the previous start month only for the 12-month option. It is the same month one
        /// year earlier than the current start month.
        /// </summary>
        private void UpdateStartMonthPrev()
        {
            if (rbLangd12ManForeg.IsChecked == true)
            {
                // Beräkna startmånaden automatiskt
                int nrStartManad;
                if (DateIsValid(tbStartManad.Text) && int.TryParse(tbStartManad.Text, out nrStartManad))
                {
                    // Subtracting 100 from the four-digit number lowers the year part by one and
                    // keeps the month, so 2401 becomes 2301.
                    nrStartManad -= 100;
                    // Pads back to four digits, because leading zeros are lost when the text is
                    // parsed as a number. For example, 501 becomes "0501".
                    tbStartManadForeg.Text = String.Format("{0:0000}", nrStartManad);
                }
                else
                {
                    // Datumet är inte korrekt ifyllt, låt startmånaden vara tom
                    tbStartManadForeg.Text = "";
                }
            }
        }

        #region ISida-funktioner

        /// <summary>
        /// The start month is checked first because the other two checks convert it. Each check
        /// shows its own message and moves focus, so at most one message appears per call.
        /// </summary>
        public bool IsValid()
        {
            if (ValidateStartMonth() == false)
                return false;

            if (ValidateEndMonth() == false)
                return false;

            if (ValidateStartMonthPrevYear() == false)
                return false;

            return true;
        }

        /// <summary>
        /// Must run after IsValid. The Get methods return raw text, and the previous-year value
        /// becomes null when "no previous year" is chosen or the box is empty.
        /// </summary>
        public void SetWizardData(NewCompanyWizardData wizardData)
        {
            wizardData.StartDate = new Period(GetStartMonth());
            wizardData.EndDate = new Period(GetEndMonth());

            wizardData.StartDatePreviousYear = String.IsNullOrEmpty(GetStartMonthPrevYear()) ? null : new Period(GetStartMonthPrevYear());
        }
        #endregion


        #region Validering
        /// <summary>
        /// An empty box and a malformed box get different messages. Both put focus back on the
        /// start month box with its text selected.
        /// </summary>
        private bool ValidateStartMonth()
        {
            if (String.IsNullOrEmpty(tbStartManad.Text))
            {
                MessageBox.Show("Du måste skriva in en startmånad för räkenskapsåret.", "Draravo Byrå 20316", MessageBoxButton.OK, MessageBoxImage.Warning);
                tbStartManad.Focus();
                this.tbStartManad.SelectAll();
                return false;
            }
            else if (DateIsValid(tbStartManad.Text) == false)
            {
                MessageBox.Show("Du har fyllt i ett felaktigt värde i rutan Startmånad.", "Draravo Byrå 10001", MessageBoxButton.OK, MessageBoxImage.Warning);
                tbStartManad.Focus();
                this.tbStartManad.SelectAll();
                return false;
            }

            return true; // Allt verkar ok
        }

        /// <summary>
        /// Only a hand-typed end month is checked here. The computed one always follows from a
        /// start month that ValidateStartMonth has already accepted.
        /// </summary>
        private bool ValidateEndMonth()
        {
            if (rbAnnanLangd.IsChecked == true)
            {
                // Annan längd valt, kolla så att slutmånaden är ifylld och korrekt
                if (String.IsNullOrEmpty(tbSlutManad.Text))
                {
                    MessageBox.Show("Du måste skriva in en slutmånad för räkenskapsåret.", "Draravo Byrå 20315", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tbSlutManad.Focus();
                    this.tbSlutManad.SelectAll();
                    return false;
                }
                else if (DateIsValid(tbSlutManad.Text) == false)
                {
                    MessageBox.Show("Du har fyllt i ett felaktigt värde i rutan Slutmånad.", "Draravo Byrå 10001", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tbSlutManad.Focus();
                    this.tbSlutManad.SelectAll();
                    return false;
                }
                else
                {
                    int nrStart = ConvertDateToMonthsSinceYear1900(tbStartManad.Text);
                    int nrSlut = ConvertDateToMonthsSinceYear1900(tbSlutManad.Text);
                    // Counts months between start and end, not counting the start month. A
                    // difference of 0 means a one-month year.
                    int diff = nrSlut - nrStart;
                    if (diff < 0)
                    {
                        MessageBox.Show("Slutmånaden för räkenskapsåret får inte ligga före startmånaden.", "Draravo Byrå 20314", MessageBoxButton.OK, MessageBoxImage.Warning);
                        tbSlutManad.Focus();
                        this.tbSlutManad.SelectAll();
                        return false;
                    }
                    else if (diff > 17)
                    {
                        MessageBox.Show("Ett räkenskapsår får inte vara längre än 18 månader.", "Draravo Byrå 20301", MessageBoxButton.OK, MessageBoxImage.Warning);
                        tbSlutManad.Focus();
                        this.tbSlutManad.SelectAll();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Only a hand-typed previous start month is checked. The previous year runs from that
        /// month up to the month before the current start.
        /// </summary>
        private bool ValidateStartMonthPrevYear()
        {
            if (rbAnnanLangdForeg.IsChecked == true)
            {
                // Annan längd valt, kolla så att startmånaden är ifylld och korrekt
                if (String.IsNullOrEmpty(tbStartManadForeg.Text))
                {
                    MessageBox.Show("Du måste skriva in en startmånad för det föregående räkenskapsåret.", "Draravo Byrå 20318", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tbStartManadForeg.Focus();
                    tbStartManadForeg.SelectAll();
                    return false;
                }
                else if (DateIsValid(tbStartManadForeg.Text) == false)
                {
                    MessageBox.Show("Du har fyllt i ett felaktigt värde i rutan Föregående års startmånad.", "Draravo Byrå 10001", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tbStartManadForeg.Focus();
                    tbStartManadForeg.SelectAll();
                    return false;
                }
                else
                {
                    int nrStart = ConvertDateToMonthsSinceYear1900(tbStartManad.Text);
                    int nrStartPrev = ConvertDateToMonthsSinceYear1900(tbStartManadForeg.Text);
                    // The difference is the length of the previous year in months. It must be at
                    // least 1 and at most 18, so "2301" against a start of "2401" gives 12.
                    int diff = nrStart - nrStartPrev;
                    if (diff < 1)
                    {
                        MessageBox.Show("Det föregående räkenskapsåret måste starta före\ninnevarande år.", "Draravo Byrå 20300", MessageBoxButton.OK, MessageBoxImage.Warning);
                        tbStartManadForeg.Focus();
                        tbStartManadForeg.SelectAll();
                        return false;
                    }
                    else if (diff > 18)
                    {
                        MessageBox.Show("Ett räkenskapsår får inte vara längre än 18 månader.", "Draravo Byrå 20301", MessageBoxButton.OK, MessageBoxImage.Warning);
                        tbStartManadForeg.Focus();
                        tbStartManadForeg.SelectAll();
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region Datumkonvertering
        /// <summary>
        /// Kollar om inskrivet datum är giltigt.
        /// </summary>
        /// <param name="dateStr">Datum att kolla, t.ex. "2601".</param>
        /// <returns>True om datumet är korrekt, annars False.</returns>
        private bool DateIsValid(string dateStr)
        {
            // A date is valid only if it has exactly four characters, both two-character halves
            // parse, the year part is at least 1 and the month is from 1 to 12. So "0001" and
            // "2413" are rejected.
            int aar;
            int manad;

            if (GetYearAndMonthAsIntegers(dateStr, out aar, out manad) == false)
                return false;

            if (aar < 1 || manad < 1 || manad > 12)
                return false;

            return true;
        }

        /// <summary>
        /// Splits the text into a two-digit year and a two-digit month. Both out values start at 0
        /// and may hold a partial result if the method returns false.
        /// </summary>
        private bool GetYearAndMonthAsIntegers(string dateStr, out int year, out int month)
        {
            year = 0;
            month = 0;

            if (dateStr.Length != 4)
                return false;

            string aarStr = dateStr.Substring(0, 2);
            string manadStr = dateStr.Substring(2, 2);

            if (!int.TryParse(aarStr, out year) || !int.TryParse(manadStr, out month))
                return false;

            return true;
        }

        /// <summary>
        /// Konverterar ett datum som skrivits in i formatet ÅÅMM till antal månader sedan år 1900.
        /// År 56 kommer att konverteras till 2056, men år 68 till 1968.
        /// </summary>
        /// <param name="dateStr">Datum att konvertera, t.ex."0601".</param>
        /// <returns>Antal månader sedan år 1900 som datumet representerade.</returns>
        private int ConvertDateToMonthsSinceYear1900(string dateStr)
        {
            int year;
            int month;

            // Malformed text gives 0. Callers run DateIsValid first, so 0 is never used as a real
            // month.
            if (GetYearAndMonthAsIntegers(dateStr, out year, out month) == false)
                return 0;

            if (year < 60)
                year += 100; // År under 60 räknas som efter 2000

            // The month stays 1-based, so the result is year * 12 + month. For example, "6801"
            // gives 68 * 12 + 1 = 817, and "0601" gives 106 * 12 + 1 = 1273.
            month += year * 12;
            return month;
        }
        #endregion

        #region Funktioner för att hämta valda/ifyllda värden

        /// <summary>
        /// Hämtar ut startmånaden som skrivits in.
        /// </summary>
        /// <returns>En sträng med ifylld startmånad, t.ex. "0601".</returns>
        public string GetStartMonth()
        {
            // Returns the text unchecked. It is only reliable after IsValid has passed.
            return this.tbStartManad.Text;
        }

        /// <summary>
        /// Hämtar ut slutmånaden som skrivits in eller slutmånaden som är framräknad från startmånaden.
        /// </summary>
        /// <returns>En sträng med ifylld/uträknad slutmånad, t.ex. "0612".</returns>
        public string GetEndMonth()
        {
            // Returns either the computed end month or the typed one, depending on the radio
            // choice. It is empty when the computation had an invalid start month.
            return this.tbSlutManad.Text;
        }

        /// <summary>
        /// Hämtar ut startmånaden som skrivits in eller startmånaden som är framräknad från startmånaden. Returnerar null om inget föregående räkenskapsår finns.
        /// </summary>
        /// <returns>En sträng med ifylld/uträknad startmånad, t.ex. "1901". Null om alternativet "inget föregående räkenskapsår" är valt.</returns>
        public string GetStartMonthPrevYear()
        {
            // Returns null for "no previous year". Otherwise it returns the box text, which can be
            // empty if the start month was invalid when the value was computed.
            if (rbIngetForegaende.IsChecked == true)
            {
                return null;
            }
            else
            {
                return this.tbStartManadForeg.Text;
            }
        }
        #endregion

        #region Textfältsinmatningsfunktioner
        private void tbStartManad_TextChanged(object sender, TextChangedEventArgs e)
        {
            RestrictValidChars(this.tbStartManad);
        }

        private void tbSlutManad_TextChanged(object sender, TextChangedEventArgs e)
        {
            RestrictValidChars(this.tbSlutManad);
        }

        private void tbStartManadForeg_TextChanged(object sender, TextChangedEventArgs e)
        {
            RestrictValidChars(this.tbStartManadForeg);
        }

        /// <summary>
        /// Reads the caret before filtering and writes it back afterwards. AllowedCharsRestrictor
        /// gets the text and caret by reference with a digits-only pattern, so the cursor position
        /// can follow any characters it removes.
        /// </summary>
        private void RestrictValidChars(TextBox textBox)
        {
            string tbText = textBox.Text;
            int caretIndex = textBox.CaretIndex;

            AllowedCharsRestrictor.Restrict(ref tbText, ref caretIndex, @"[0-9]");

            textBox.Text = tbText;
            textBox.CaretIndex = caretIndex;
        }
        #endregion
    }
}
