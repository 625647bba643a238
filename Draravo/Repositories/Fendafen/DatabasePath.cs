/*
 * Exposes the context's DataRoot as the database path, read again on each access.
 */
using Draravo.ServiceLayer.Domain.Interfaces;

namespace Draravo.Repositories.Fendafen
{
  public class DatabasePath : IDatabasePath
  {
		private readonly IDraravoContext context;

    public DatabasePath(IDraravoContext context)
    {
			this.context = context;
    }

    public string Path
    {
			get { return context.DataRoot; }
    }
  }
}
