/*
 * Holds a year-month period parsed from a YYMM string as year*100+month. Two-digit years whose
 * first character is '5' or lower get 100 added, so "2403" becomes 12403 and sorts after "9912"
 * (9912). MonthsApart, AddMonths and PreviousMonth do month arithmetic on that value, and ToString
 * gives back YYMM.
 */
namespace Draravo.ServiceLayer.Domain.Types
{
    public class Period
    {
        public Period(string startDate)
        {
            Value = int.Parse(startDate);
            if (startDate[0] <= '5')
            {
                Value += 10000;
            }
        }

        public Period()
        {
        }

        public int Value { get; private set; }

        public int MonthsApart(Period other)
        {
            // E.g. from 9912 to 10001: (100-99)*12 + (1-12) = 1 month.
            return (other.Value / 100 - Value / 100) * 12 + (other.Value % 100 - Value % 100);
        }

        public override string ToString()
        {
            var year = Value/100;            
            var month = Value % 100;
            return string.Format("{0}{1}", (year % 100).ToString("D2"), month.ToString("D2"));
        }

        public Period AddMonths(int nMonths)
        {
            var p = new Period {Value = Value};
            // E.g. 12411 plus 3 months gives 12414, which the month check rolls to 12502.
            p.Value += nMonths/12*100;
            p.Value += nMonths%12;
            if (p.Value%100 > 12)
            {
                p.Value = p.Value + 100 - 12;
            }
            return p;
        }

        public Period PreviousMonth()
        {
            var p = new Period {Value = Value};
            --p.Value;
            // E.g. 12501 steps to 12500, and month 0 becomes 12412.
            if (p.Value%100 == 0)
            {
                p.Value = p.Value - 100 + 12;
            }
            return p;
        }
    }
}
