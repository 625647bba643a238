/*
 * Contract that produces account codings from an account, dates, amount, text, cost pool and
 * project.
 */
using System;
using System.Collections.Generic;

namespace Draravo.Model
{
    public interface IAccruer
    {
        IEnumerable<IAccountCoding> Accrue(IAccount account, DateTime invoiceDate, DateTime fromDate, DateTime toDate, decimal amount, string text, ICostPool costPool, Project project);
    }
}
