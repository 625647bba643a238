/*
 * Groups engine table locks into one DraravoTransaction and adds new-record locks around it.
 * Callers Add tables with a lock type and register new-record tables with AddNypostLås, then call
 * Start, then Avsluta or Avbryt, and finally Dispose. Start, Avsluta and Avbryt run under the same
 * FendafenLock the table wrappers use.
 */
using System;
using System.Collections.Generic;
using Fendafen;

namespace FendafenInterface
{
	public class Transaction : IDisposable
	{
		DraravoTransaction _trans;
		object FendafenLock = BaseTable.FendafenLock;

		/// <summary>
		/// Tables whose new-record lock Start takes, and that Avsluta, Avbryt or a failed Start
		/// release.
		/// </summary>
		List<IBaseTable> NypostLås = new List<IBaseTable>();

		public Transaction()
		{
			_trans = new DraravoTransaction();
		}

		public void Add(IBaseTable table, TA_LASTYP las)
		{
			var btable = table.GetBaseTable();
			_trans.Add(btable, (ushort) las);
		}

		public void AddNypostLås(IBaseTable table)
		{
			var btable = table.GetBaseTable();
			NypostLås.Add(table);
		}

		public bool Start()
		{
			lock (FendafenLock)
			{
				// New-record locks are taken before the transaction starts and released after it
				// ends or aborts, or at once when it does not start.
				foreach (var nypostlås in NypostLås)
				{
					var btable = nypostlås.GetBaseTable();
					btable.LasNyPost();
				}
				var started = false;
				try
				{
					// started stays false if _trans.Start throws, so the finally releases the
					// locks before the exception propagates; a false result also releases them.
					return started = _trans.Start();
				}
				finally
				{
					if (!started)
					{
						foreach (var nypostlås in NypostLås)
						{
							nypostlås.GetBaseTable().LasUppNyPost();
						}
					}
				}
			}
		}

		public void Avsluta()
		{
			lock (FendafenLock)
			{
				_trans.Avsluta();
				foreach (var nypostlås in NypostLås)
				{
					var btable = nypostlås.GetBaseTable();
					btable.LasUppNyPost();
				}
			}
		}

		public void Avbryt()
		{
			lock (FendafenLock)
			{
				_trans.Avbryt();
				foreach (var nypostlås in NypostLås)
				{
					var btable = nypostlås.GetBaseTable();
					btable.LasUppNyPost();
				}
			}
		}

		public string LaskonfliktMeddelande()
		{
			return _trans.LaskonfliktMeddelande();
		}

		#region IDisposable Support

		private bool disposedValue = false; // To detect redundant calls

		/// <summary>
		/// Disposes only _trans. New-record locks are released by Avsluta or Avbryt, so one of them
		/// must run first for those locks to be freed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					_trans.Dispose();
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true); // This overload of Dispose disposes of managed and unmanaged resources
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
