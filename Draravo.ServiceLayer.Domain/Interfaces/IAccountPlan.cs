/*
 * Exposes an account plan's accounts as a list of DraravoRow.
 */
using System.Collections.Generic;
using Draravo.Model;

namespace Draravo.ServiceLayer.Domain.Interfaces
{
    public interface IAccountPlan
    {
        List<DraravoRow> Accounts { get; }
    }
}
