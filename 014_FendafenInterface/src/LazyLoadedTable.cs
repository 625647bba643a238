using System.Collections;
using System.Collections.Generic;

namespace FendafenInterface
{
	/// <summary>
	/// Reads the whole table once on first enumeration and serves later enumerations from memory.
	/// </summary>
	public class LazyLoadedTable<T> : IEnumerable<T> where T : IDefaultSetter, new()
	{
		private string _directory;

		public LazyLoadedTable(string directory)
		{
			_directory = directory;
		}

		private SnapshotTable<T> table;
		private List<T> records;
		public IEnumerator<T> GetEnumerator()
		{
			if (table == null)
			{
				// The table is closed right after the copy; the non-null field then only marks
				// that loading is done.
				using (table = new SnapshotTable<T>(_directory))
				{
					records = new List<T>();
					foreach (var record in table)
					{
						records.Add(record);
					}
				}
			}

			foreach (var record in records)
			{
				yield return record;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
