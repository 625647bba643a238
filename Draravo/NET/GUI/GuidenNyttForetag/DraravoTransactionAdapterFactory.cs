/*
 * Supplies a new DraravoTransactionAdapter each time the CreateTransactionAdapter property is
 * read.
 */
using Draravo.Fendafen.Adapters;
using Draravo.Repositories.Fendafen;

namespace Draravo.NET.GUI.GuidenNyttForetag
{
  public class DraravoTransactionAdapterFactory : IDraravoTransactionAdapterFactory
  {
    public IDraravoTransactionAdapter CreateTransactionAdapter
    {
      get { return new DraravoTransactionAdapter(); }
    }
  }
}
