/*
 * Creates an empty CompanyInformationContainer whose Kontoplan, Momskonto and Interimskonto
 * sections already exist, so callers can fill them in place. Each call returns a new container.
 */
using Draravo.ServiceLayer.Domain.Implementations;
using Draravo.ServiceLayer.Domain.Types;
using Draravo.Model;
using Draravo.Repositories.Fendafen;
using CompanyInformationObjects;
using Draravo.DataLayer.DataLayer;
using DataLayer;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Draravo.ServiceLayer.Domain.Implementations
{
    public class CompanyInformationContainerFactory : ICompanyInformationContainerFactory
    {
        public CompanyInformationContainer GetCompanyInformationContainer()
        {
            return new CompanyInformationContainer
            {
                Kontoplan = new Kontoplan(),
                Momskonto = new Momskonto(),    
                Interimskonto = new Interimskonto(),
            };
        }
    }
}
