/*
 * Hands out Draravo transaction adapters through a property rather than a method.
 */
namespace Draravo.Repositories.Fendafen
{
	public interface IDraravoTransactionAdapterFactory
	{
        IDraravoTransactionAdapter CreateTransactionAdapter { get; }
	}
}
