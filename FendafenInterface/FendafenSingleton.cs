/*
 * Lazily creates the instance and runs BaseDraravoTable.InitiateFendafen when it is first created;
 * SnapshotTable reads Instance before opening any table.
 */
namespace FendafenInterface
{
	public class FendafenSingleton
	{
		private static FendafenSingleton instance;

		public static FendafenSingleton Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new FendafenSingleton();
					Fendafen.BaseDraravoTable.InitiateFendafen();
				}
				return instance;
			}
		}
	}
}
