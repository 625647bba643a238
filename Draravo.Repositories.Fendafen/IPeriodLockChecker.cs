/*
 * Contract for asking whether a company's period at a date is locked.
 */
using Draravo.Model;
using System;

namespace Draravo.Repositories.Fendafen
{
    public interface IPeriodLockChecker
    {
        bool PeriodIsLocked(Company company, DateTime dateTime);
    }
}
