/*
 * Base for the table wrappers. It holds the xDraravoTable that subclasses open, and one static
 * FendafenLock that every wrapper and Transaction share.
 */
using Fendafen;

namespace FendafenInterface
{
	public class BaseTable : IBaseTable
	{
		protected xDraravoTable table;

		public xDraravoTable GetBaseTable()
		{
			return table;
		}

		public static object FendafenLock = new object();
	}
}
