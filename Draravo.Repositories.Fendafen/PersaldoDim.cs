/*
 * Enumerates four dimensions: account, cost pool, project and EU.
 */
namespace Draravo.Repositories.Fendafen
{
	public enum PersaldoDim
	{
		Account,
		CostPool,
		Project,
		EU
	}
}
