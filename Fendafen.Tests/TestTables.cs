using System;
using System.IO;
using Fendafen;

namespace Fendafen.Tests
{
	/// <summary>
	/// A temporary data folder with empty tables made from their definitions, as the host makes them.
	/// </summary>
	public sealed class TestTables : IDisposable
	{
		public string Dir { get; }

		public TestTables(params string[] tables)
		{
			Dir = Path.Combine(Path.GetTempPath(), "FendafenTest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			foreach (var table in tables)
				BaseDraravoTable.CreateFromDefinition(PathOf(table), "Database:" + table);
		}

		public string PathOf(string table)
		{
			return Path.Combine(Dir, table + ".exd");
		}

		public void Dispose()
		{
			Directory.Delete(Dir, true);
		}
	}
}
