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
			if (records == null)
			{
				// The table is closed right after the copy. The list is kept only once the whole
				// table is copied, so a failed read is tried again on the next enumeration.
				using (table = new SnapshotTable<T>(_directory))
				{
					var copied = new List<T>();
					foreach (var record in table)
					{
						copied.Add(record);
					}
					records = copied;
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
