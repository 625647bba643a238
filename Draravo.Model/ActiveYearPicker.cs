/*
 * ActiveYearPicker chooses which of a company's fiscal years is the active one, based on the
 * fiscal-year repository and the company's latest invoice. Candidates are the ongoing (PAGAENDE)
 * years that contain the latest invoice's date or start after it. GetActiveYear accepts an
 * explicit start date that forces a year, after checking that no invoice already lies beyond that
 * year. Without a start date, it returns the year containing the latest invoice, or the
 * repository's first active year when there is no invoice. LastInvoice queries the repository
 * again on every read.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Draravo.Model
{
    public class ActiveYearPicker
    {
        private readonly IFiscalYearRepository _fiscalYearRepository;
        private readonly IRepository<IInvoice> _invoiceRepository;
        private readonly Company _company;

        public ActiveYearPicker(IFiscalYearRepository rakenskapsarRepository, IRepository<IInvoice> invoiceRepository, Company company)
        {
            _fiscalYearRepository = rakenskapsarRepository;
            _invoiceRepository = invoiceRepository;
            _company = company;
        }

        public IEnumerable<FiscalYear> GetActiveYearCandidates()
        {
            // FindAll here means GetAll returns a List<FiscalYear>.
            var pågåendeÅr = _fiscalYearRepository.GetAll(_company).FindAll(x => x.Status == FiscalYearStatus.PAGAENDE);

            var sistaFakturan = LastInvoice;

            if (sistaFakturan == null)
            {
                return pågåendeÅr;
            }

            // For example, with the last invoice on 2021-03-05, a year running from 2020-01 to
            // 2020-12 is dropped, while the 2021 and 2022 years are kept.
            return pågåendeÅr.FindAll(x => x.IsWithinYear(sistaFakturan.Date) || x.StartDate > sistaFakturan.Date);
        }

        public FiscalYear GetActiveYear(string startDate)
        {
            // Any non-null text takes the forced path, whatever it contains.
            if (startDate != null)
            {
                return GetForcedRakenskapsar(startDate);
            }

            var lastInvoice = LastInvoice;
            if (lastInvoice == null)
            {
                return _fiscalYearRepository.GetFirstActiveYear(_company);
            }

            return _fiscalYearRepository.GetFiscalYear(_company, lastInvoice.Date);
        }

        /// <summary>
        /// Nothing is cached, so every read makes a new repository call.
        /// </summary>
        private IInvoice LastInvoice
        {
            get
            {
                return _invoiceRepository.LastOne(_company);
            }
        }

        private FiscalYear GetForcedRakenskapsar(string startDateAsText)
        {
            // Convert.ToDateTime parses with the current culture and throws FormatException for
            // unparsable text.
            var startDate = Convert.ToDateTime(startDateAsText);

            // The match uses exact DateTime equality, so the parsed value, time of day included,
            // must equal StartDate.
            var fiscalYear = _fiscalYearRepository.GetAll(_company).Find(x => x.StartDate == startDate);
            if (fiscalYear == null)
            {
                throw new ArgumentException("Hittade inget räkenskapsår med det startdatumet");
            }

            var lastInvoice = LastInvoice;
            // The forced year may be the last invoice's year or a later one. A year ending before
            // the last invoice date is refused.
            if (lastInvoice != null && lastInvoice.Date > fiscalYear.EndDate)
            {
                throw new ArgumentException("Kan inte tvingas att skriva fakturor när det redan finns fakturor i ett senare år.");
            }

            return fiscalYear;
        }

    }
}
