/*
 * Exposes the wrapped xDraravoTable so Transaction and DraravoConvertible can reach the engine
 * table behind a wrapper.
 */
using Fendafen;

namespace FendafenInterface
{
	public interface IBaseTable
	{
		xDraravoTable GetBaseTable();
	}
}
