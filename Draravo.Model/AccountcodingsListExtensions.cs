using System.Collections.Generic;

namespace Draravo.Model
{
public static class AccountcodingsListExtensions {
    /// <summary>
    /// Sums SEKAmount over every coding; an empty list gives 0.
    /// </summary>
    public static decimal SEKSum(this List<IAccountCoding> accountCodings) {
        decimal sum = 0;
        accountCodings.Each(x => { sum += x.SEKAmount; });
        return sum;
    }
    /// <summary>
    /// Sums CurrencyAmount with no check that the codings share one currency.
    /// </summary>
    public static decimal CurrencySum(this List<IAccountCoding> accountCodings) {
        decimal sum = 0;
        accountCodings.Each(x => { sum += x.CurrencyAmount; });
        return sum;
    }
}
}
