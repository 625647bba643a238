/*
 * Tests two checks over the LEVFAKT supplier-invoice table of a TestDataRoot, both of which fail
 * by throwing ApplicationException from Work. UnbrokenSeriesChecker fails when arrival numbers
 * leave a gap. InvoicesMatchFHSChecker compares LEVFAKT rows with FHS invoices from a faked
 * IFHSFactory and names each difference.
 */
using System;
using System.Collections.Generic;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using FakeItEasy;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Draravo.Fendafen.Adapters.Tests
{
    [TestClass]
    public class CheckTest
    {
        /// <summary>
        /// The arrival number also sets the day in February 2024 and the external reference, so a
        /// row and an Fhs invoice built with the same number and amount match.
        /// </summary>
        private static DraravoRow Levfakt(int anknr, decimal faktbel)
        {
            return TestDataRoot.Row("Serie", 5101, "Anknr", anknr, "Ankdat", new DateTime(2024, 2, anknr), "Levnr", "L1",
                "Faktbel", faktbel, "Fangstref", "EXT-" + anknr);
        }

        private static InvoiceData Fhs(int anknr, decimal amount)
        {
            return new InvoiceData
            {
                BookingNumber = anknr, Date = new DateTime(2024, 2, anknr), SEKAmount = amount, SupplierId = "L1",
                ExternalId = "EXT-" + anknr
            };
        }

        [TestMethod]
        public void UnbrokenSeriesPassesOnConsecutiveNumbersAndFailsOnAGap()
        {
            using (var data = new TestDataRoot("LEVFAKT"))
            {
                var checker = new UnbrokenSeriesChecker(data.Path, data.Company, data.Log, data.FiscalYears(), data.Factory);
                data.Add("LEVFAKT", Levfakt(1, 100m), Levfakt(3, 300m));

                // Rows 1 and 3 leave number 2 missing.
                Assert.ThrowsException<ApplicationException>(() => checker.Work(null));

                data.Add("LEVFAKT", Levfakt(2, 200m));
                // Adding row 2 closes the gap, so Work returns without throwing.
                checker.Work(null);
            }
        }

        [TestMethod]
        public void InvoicesMatchFhsPassesOnMatchingInvoicesAndListsEachDifference()
        {
            using (var data = new TestDataRoot("LEVFAKT"))
            {
                data.Add("LEVFAKT", Levfakt(1, 100m), Levfakt(2, 200m));
                var fhsInvoices = new List<InvoiceData> { Fhs(1, 100m), Fhs(2, 200m) };
                var fhsRepository = A.Fake<IFHSRepository>();
                A.CallTo(() => fhsRepository.AllInvoices).Returns(fhsInvoices);
                var fhsFactory = A.Fake<IFHSFactory>();
                A.CallTo(() => fhsFactory.GetFHSRepository()).Returns(fhsRepository);
                var checker = new InvoicesMatchFHSChecker(data.Path, data.Company, data.Log, data.FiscalYears(), data.Factory, fhsFactory);

                // Both invoices agree on every compared field, so the first run passes.
                checker.Work(null);

                // The fake returns this same list, so editing it changes what the next Work sees:
                // invoice 2 now differs in amount, and invoice 3 exists only in FHS.
                fhsInvoices[1] = Fhs(2, 250m);
                fhsInvoices.Add(Fhs(3, 300m));
                var message = Assert.ThrowsException<ApplicationException>(() => checker.Work(null)).Message;
                StringAssert.Contains(message, "Ankomstnummer 2 skiljer sig");
                StringAssert.Contains(message, "Ankomstnummer 3 finns i FHS men inte i Draravo");
                // Invoice 1 still matches, so the message does not name it.
                Assert.IsFalse(message.Contains("Ankomstnummer 1"));
            }
        }
    }
}
