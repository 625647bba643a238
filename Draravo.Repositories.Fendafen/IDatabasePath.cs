namespace Draravo.Repositories.Fendafen
{
	public interface IDatabasePath
	{
		/// <summary>
		/// Root directory of the Draravo database files.
		/// </summary>
		string Path { get; }
	}
}
