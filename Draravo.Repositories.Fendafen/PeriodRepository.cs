/*
 * Derives monthly periods from the fiscal years rather than reading a table. GetAll asks the
 * fiscal-year repository for every year of the company and expands each year into one Period per
 * month, all with a status taken from that year's status.
 */
using System;
using System.Collections.Generic;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class PeriodRepository : IRepository<Period>
    {
        private readonly IFiscalYearRepository _fiscalYearRepository;

        public PeriodRepository(IFiscalYearRepository fiscalYearRepository)
        {
            _fiscalYearRepository = fiscalYearRepository;
        }

        public Period Get(Company company, string id)
        {
            throw new NotImplementedException();
        }

        public bool TryGet(Company company, string id, out Period instance)
        {
            throw new NotImplementedException();
        }

        public TimestampList<Period> GetAll(Company company)
        {
            var fiscalYears = _fiscalYearRepository.GetAll(company);
            var periods = new List<Period>();

            fiscalYears.Each(x => { periods.AddRange(GetPeriods(x)); });
            
            // The company's hash code serves as the list timestamp, so the value depends only on
            // the company object, not on the fiscal-year data.
            var timestamp = company.GetHashCode();

            return new TimestampList<Period>(periods, timestamp);
        }

        public static List<Period> CreatePeriods(DateTime start, DateTime end, PeriodStatus periodStatus)
        {
            var periods = new List<Period>();

            // Each step adds one month to the previous date, so the day of month is kept, or is
            // clamped once and then kept: a start on the 31st steps to the end of the next shorter
            // month and stays on that day. A start on the first of a month with an end on the last
            // day eleven months later gives twelve periods, and an end before the start gives an
            // empty list.
            for (var current = start; current <= end; current = current.AddMonths(1))
            {
                periods.Add(new Period(periodStatus, current));
            }

            return periods;
        }

        private static IEnumerable<Period> GetPeriods(FiscalYear rakenskapsar)
        {
            var periodStatus = CalculatePeriodStatusFromRakenskapsarStatus(rakenskapsar);

            return CreatePeriods(rakenskapsar.StartDate, rakenskapsar.EndDate, periodStatus);
        }

        private static PeriodStatus CalculatePeriodStatusFromRakenskapsarStatus(IFiscalYear rakenskapsar)
        {
            // Closed and hidden years map to one status; every other status yields Open.
            switch (rakenskapsar.Status)
            {
                case FiscalYearStatus.LAST: 
                case FiscalYearStatus.RA_BORTTAGET: 
                    return PeriodStatus.Closed;

                default: 
                    return PeriodStatus.Open;
            }
        }

        public void SyncronizeTable(Company fromCompany, Company toCompany)
        {
        }

        public void Save(Period objectToSave, Company company)
        {
            throw new NotImplementedException();
        }

        public Period LastOne(Company company)
        {
            throw new NotImplementedException();
        }
    }
}
