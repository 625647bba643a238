/*
 * Creates writing tables for record type T in a directory, optionally with an explicit file name.
 */
namespace FendafenInterface
{
	public interface ITableFactory
	{
		IWritingTable<T> CreateInstance<T>(string directory);

		IWritingTable<T> CreateInstance<T>(string directory, string filename);
	}
}
