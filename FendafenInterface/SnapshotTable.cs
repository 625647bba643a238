/*
 * Opens directory/<T's name>.exd through xDraravoTable and enumerates its rows as T objects, each
 * built by DraravoConvertible from the row the iteration is on. FendafenSingleton.Instance is
 * touched first so the engine is initialised before the open. The table is closed by the explicit
 * IDisposable.Dispose, so use a using block or cast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Fendafen;

namespace FendafenInterface
{
	public class SnapshotTable<T> : BaseTable, IDisposable, IEnumerable<T> where T : IDefaultSetter, new()
	{
		string Name { get; set; }

		public SnapshotTable(string directory)
		{
			// Initiate.
			var instance = FendafenSingleton.Instance;

			Name = Path.Combine(directory, typeof(T).Name + ".exd");
			lock (FendafenLock)
			{
				table = new xDraravoTable(Name, true);
			}
		}

		#region IEnumerable

		public IEnumerator<T> GetEnumerator()
		{
			// The shared lock is held from the first MoveNext until the loop ends or the
			// enumerator is disposed. Other Fendafen calls wait meanwhile, and the enumeration
			// must finish on the thread that started it.
			lock (FendafenLock)
			{
				Trace.WriteLine("Start iterating " + Path.GetFileNameWithoutExtension(Name));
				table.StartIteration();
				while (table.LesNesta())
				{
					var c = new DraravoConvertible<T>();
					c.FromTable(this);
					yield return c.Record;
				}
				Trace.WriteLine("End iterating " + Path.GetFileNameWithoutExtension(Name));
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region IDisposable Support

		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				lock (FendafenLock)
				{
					Trace.WriteLine("Closing table " + Path.GetFileNameWithoutExtension(Name));
					table.Close();
				}
				disposedValue = true;
			}
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
		}

		#endregion
	}
}
