/*
 * Holds an account plan as a list of DraravoRow records. The list starts empty in the constructor
 * and can be replaced only from inside the class, while callers add rows to it directly.
 */
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.ServiceLayer.Domain.Interfaces;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using CompanyInformationObjects;
using Draravo.DataLayer.DataLayer;
using DataLayer;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class AccountPlan : Interfaces.IAccountPlan
    {
        public List<DraravoRow> Accounts { get; private set; }

        public AccountPlan()
        {
            Accounts = new List<DraravoRow>();
        }
    }
}
