/*
 * A work package that compares invoices from the FHS repository with the LEVFAKT.EXD table of the
 * company's first active year. Work indexes the FHS invoices by booking number. If any number
 * occurs more than once, it throws one ApplicationException naming all of them before any table is
 * opened. Otherwise it opens the table and passes the index and the first active year's start date
 * to the table's CheckInvoicesMatchFHS. The stepping and stop members do nothing and report zero
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public class InvoicesMatchFHSChecker : IWorkPackage, IStepAble
    {
        private readonly IFHSRepository _fhsRepository;
        private readonly string _draravoDatabasePath;
        private readonly Company _company;
        private readonly ILog _log;
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IDraravoTableFactory _draravoTableFactory;

        public InvoicesMatchFHSChecker(string draravoDatabasePath, Company company, ILog log, IFiscalYearRepository fiscalYearRepository, IDraravoTableFactory draravoTableFactory, IFHSFactory fhsFactory)
        {
            // The FHS repository is obtained once, here in the constructor, and reused by Work.
            _fhsRepository = fhsFactory.GetFHSRepository();
            _draravoDatabasePath = draravoDatabasePath;
            _company = company;
            _log = log;
            _fiscalYearRepository = fiscalYearRepository;
            _draravoTableFactory = draravoTableFactory;
        }

        public void Work(IJobResult result)
        {
            _log.Info("Kontrollerar att fakturor i Draravo matchar fakturor i FHS");
            var invoicesByBookingNumber = new Dictionary<int, InvoiceData>();

            // Maps each repeated booking number to every FHS invoice carrying it, including the
            // first one kept in invoicesByBookingNumber.
            var duplicatedBookingNumbers = new Dictionary<int, List<InvoiceData>>();

            // The first invoice seen for a booking number stays in invoicesByBookingNumber; later ones go
            // only to the duplicates list.
            foreach (var invoiceData in _fhsRepository.AllInvoices)
            {
                if (invoicesByBookingNumber.ContainsKey(invoiceData.BookingNumber))
                {
                    RegisterDuplicateBookingNumbers(duplicatedBookingNumbers, invoiceData,
                        invoicesByBookingNumber[invoiceData.BookingNumber]);
                }
                else
                {
                    invoicesByBookingNumber.Add(invoiceData.BookingNumber, invoiceData);
                }
            }

            if (duplicatedBookingNumbers.Count > 0)
            {
                ReportDuplicateBookingNumbers(duplicatedBookingNumbers);
            }

            var tablePath = System.IO.Path.Combine(_draravoDatabasePath, _company.Id);
            // The path is the database path, then the company id, then the first active year's
            // directory name, or "snapshot" for a SnapshotCompany.
            tablePath = System.IO.Path.Combine(tablePath, _fiscalYearRepository.GetFirstActiveYearDirectory(_company));
            tablePath = System.IO.Path.Combine(tablePath, "LEVFAKT.EXD");
            var levFaktTable = _draravoTableFactory.CreateDraravoTable(tablePath, true);
            // This is looked up separately from the directory name, so a snapshot company still
            // needs a first active year here.
            var firstDate = _fiscalYearRepository.GetFirstActiveYear(_company).StartDate;

            _log.DebugFormat("Number of Invoices from FHS to check: {0}", invoicesByBookingNumber.Count);
            _log.DebugFormat("Start date for FHS invoice check: {0}", firstDate);

            levFaktTable.CheckInvoicesMatchFHS(invoicesByBookingNumber, firstDate);
        }

        private void RegisterDuplicateBookingNumbers(Dictionary<int, List<InvoiceData>> duplicatedBookingNumbers, InvoiceData newInvoiceData, InvoiceData existingInvoiceData)
        {
            // The first duplicate seen for a number seeds the list with the earlier invoice;
            // invoices A, B and C that all carry booking number 7 end up as [A, B, C].
            if (!duplicatedBookingNumbers.ContainsKey(newInvoiceData.BookingNumber))
            {
                duplicatedBookingNumbers[newInvoiceData.BookingNumber] = new List<InvoiceData>();
                duplicatedBookingNumbers[newInvoiceData.BookingNumber].Add(existingInvoiceData);
            } 

            duplicatedBookingNumbers[newInvoiceData.BookingNumber].Add(newInvoiceData);
            
        }

        private void ReportDuplicateBookingNumbers(Dictionary<int, List<InvoiceData>> duplicatedBookingNumbers)
        {
            var sb = new StringBuilder();
            foreach (var duplicatedBookingNumber in duplicatedBookingNumbers)
            {
                // Groups are appended one after another, separated only by the trailing space
                // after the last id of the previous group.
                sb.AppendFormat("Flera fakturor i FHS refererar till samma faktura (ankomstnummer {0}) i Draravo: ", duplicatedBookingNumber.Key);
                foreach (var entry in duplicatedBookingNumber.Value)
                {
                    sb.Append(entry.ExternalId.ToString() + " ");
                }
            }
            throw new ApplicationException(sb.ToString());
        }

        public void Stop() {}

        public int NumberOfSteps { get { return 0; } }

        public void SetStepListener(IStepListener stepListener) {}
    }
}
