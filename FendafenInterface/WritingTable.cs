/*
 * Wraps an .exd table file opened through xDraravoTable for reading and writing records of type T.
 * CurrentRecord mirrors the table's current row: LesPost, SokPost, SokAnkare and the TaBort
 * methods reload it when the status is OK and set it to null otherwise. Uppdatera,
 * UppdateraFelkoll, NyPost and NyPostFelkoll first write it into the table. Many other members
 * forward to the engine table, casting enum arguments to ushort and results to TA_STATUS or bool;
 * some run under FendafenLock.
 */
using System;
using System.IO;
using TA_RELPOS = System.Int32;
using Fendafen;
using DraravoRow = Draravo.Model.DraravoRow;

namespace FendafenInterface
{
	public class WritingTable<T> : BaseTable, IDisposable, IWritingTable<T> where T : IDefaultSetter, new()
	{
		/// <summary>
		/// Null after any failed read or search, so Current and the write methods then need
		/// SetNewCurrentRecord first.
		/// </summary>
		public DraravoConvertible<T> CurrentRecord { get; set; }

		public T Current
		{
			get { return CurrentRecord.Record; }
		}

		private string Name { get; set; }

		public void SetNewCurrentRecord(T item)
		{
			CurrentRecord = new DraravoConvertible<T>();
			CurrentRecord.Record = item;
		}

		/// <summary>
		/// A plain new T(); SetDefaults is not called here, only when a record is read from the
		/// table.
		/// </summary>
		public void SetNewCurrentRecord()
		{
			CurrentRecord = new DraravoConvertible<T>();
			CurrentRecord.Record = new T();
		}

		/// <summary>
		/// Replaces CurrentRecord with the table's current row, running SetDefaults after the copy.
		/// </summary>
		private void _getCurrentRecord()
		{
			CurrentRecord = new DraravoConvertible<T>();
			CurrentRecord.FromTable(this);
		}

		/// <summary>
		/// Passes every public property of Current to the table through WriteRecordFromRow; the
		/// write methods call this first so the engine acts on these values.
		/// </summary>
		public void TransferCurrentRecordToFendafen()
		{
			CurrentRecord.ToTable(this);
		}

		/// <summary>
		/// The file name comes from T's name, so a T named Customer opens directory/Customer.exd.
		/// </summary>
		public WritingTable(string directory)
		{
			_open(directory, typeof (T).Name);
		}

		public WritingTable(string directory, string filename)
		{
			_open(directory, filename);
		}

		void _open(string directory, string filename)
		{
			// ".exd" is always appended, so filename is given without it: "Orders" opens
			// directory/Orders.exd.
			Name = Path.Combine(directory, filename + ".exd");
			lock (FendafenLock)
			{
				table = new xDraravoTable(Name, false);
			}
		}

		#region IDisposable

		private bool disposedValue = false;

		/// <summary>
		/// Closes the table under the lock on the first call only; later calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				lock (FendafenLock)
				{
					table.Close();
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region IWritingTable

		public void BytOrdning(ushort index)
		{
			table.BytOrdning(index);
		}

		public void Steng()
		{
			lock (FendafenLock)
			{
				table.Steng();
			}
		}

		public void SettVersionsnr(uint version)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The position is passed to the engine as its ushort value.
		/// </summary>
		public void SettCursor(TA_POSITION pos)
		{
			lock (FendafenLock)
			{
				table.SettCursor((ushort) pos);
			}
		}

		/// <summary>
		/// Reads a record in the given direction. On OK CurrentRecord is reloaded, otherwise it
		/// becomes null, so check the status before using Current.
		/// </summary>
		public TA_STATUS LesPost(TA_RIKTNING riktning)
		{
			lock (FendafenLock)
			{
				var result = (TA_STATUS) table.LesPost((ushort) riktning);
				if (result == TA_STATUS.OK)
					_getCurrentRecord();
				else
					CurrentRecord = null;
				return result;
			}
		}

		/// <summary>
		/// Pushes CurrentRecord into the table before updating, so CurrentRecord must be set.
		/// </summary>
		public TA_STATUS Uppdatera()
		{
			TransferCurrentRecordToFendafen();
			return (TA_STATUS) table.Uppdatera();
		}

		public void UppdateraFelkoll()
		{
			lock (FendafenLock)
			{
				TransferCurrentRecordToFendafen();
				table.UppdateraFelkoll();
			}
		}

		/// <summary>
		/// Inserts the values of CurrentRecord as a new record. After a failed read, call
		/// SetNewCurrentRecord first, or the transfer fails on the null CurrentRecord.
		/// </summary>
		public TA_STATUS NyPost()
		{
			TransferCurrentRecordToFendafen();
			lock (FendafenLock)
			{
				return (TA_STATUS) table.NyPost();
			}
		}

		public void NyPostFelkoll()
		{
			TransferCurrentRecordToFendafen();
			lock (FendafenLock)
			{
				table.NyPostFelkoll();
			}
		}

		/// <summary>
		/// After an OK delete, CurrentRecord is reloaded from whichever row the table then holds as
		/// current.
		/// </summary>
		public TA_STATUS TaBort()
		{
			lock (FendafenLock)
			{
				var result = (TA_STATUS) table.TaBort();

				if (result == TA_STATUS.OK)
					_getCurrentRecord();
				else
					CurrentRecord = null;

				return result;
			}
		}

		public TA_STATUS TaBortFelkoll()
		{
			lock (FendafenLock)
			{
				var result = (TA_STATUS) table.TaBortFelkoll();

				if (result == TA_STATUS.OK)
					_getCurrentRecord();
				else
					CurrentRecord = null;

				return result;
			}
		}

		public void TaBortAlla()
		{
			lock (FendafenLock)
			{
				table.TaBortAlla();
			}
		}

		/// <summary>
		/// index and n go to the engine unchanged, and sokarray holds the search values; the
		/// outcome sets CurrentRecord as in LesPost.
		/// </summary>
		public TA_STATUS SokPost(ushort index, TA_SOKVILLK villk, ushort n, params object[] sokarray)
		{
			lock (FendafenLock)
			{
				var result = (TA_STATUS) table.SokPost(index, (ushort) villk, n, sokarray);

				if (result == TA_STATUS.OK)
					_getCurrentRecord();
				else
					CurrentRecord = null;
				return result;
			}
		}

		public TA_STATUS SettRelPos(TA_RELPOS relpos)
		{
			throw new NotImplementedException();
		}

		public ushort FastAnkare()
		{
			lock (FendafenLock)
			{
				return table.FastAnkare();
			}
		}

		public TA_STATUS TaBortAnkare(ushort postref)
		{
			lock (FendafenLock)
			{
				return (TA_STATUS) table.TaBortAnkare(postref);
			}
		}

		/// <summary>
		/// Same status handling as LesPost: CurrentRecord is reloaded on OK and set to null
		/// otherwise.
		/// </summary>
		public TA_STATUS SokAnkare(ushort postref)
		{
			lock (FendafenLock)
			{
				var result = (TA_STATUS) table.SokAnkare(postref);

				if (result == TA_STATUS.OK)
					_getCurrentRecord();
				else
					CurrentRecord = null;

				return result;
			}
		}

		public bool ErAnkareAktuell(ushort postref)
		{
			return ByteToBool(table.ErAnkareAktuell(postref));
		}

		public void TomAllaFelt()
		{
			table.TomAllaFelt();
		}

		public bool Uppdaterbart(ushort n)
		{
			return ByteToBool(table.Uppdaterbart(n));
		}

		public void AngraPost()
		{
			throw new NotImplementedException();
		}

		public bool FeltEndrat(uint n)
		{
			throw new NotImplementedException();
		}

		public TA_RELPOS RelPos()
		{
			throw new NotImplementedException();
		}

		public bool TestaCursor(TA_POSITION pos)
		{
			throw new NotImplementedException();
		}

		public uint AktuellOrdning()
		{
			return table.AktuellOrdning();
		}

		/// <summary>
		/// table.Tabnamn returns a char pointer; new string copies characters up to the first null
		/// character.
		/// </summary>
		public unsafe string Tabnamn()
		{
			return new string(table.Tabnamn());
		}

		public uint Versionsnr()
		{
			return (uint) table.Versionsnr();
		}

		public uint Dublettindex()
		{
			return table.Dublettindex();
		}

		public TA_OPTIONER HemtaOptioner()
		{
			throw new NotImplementedException();
		}

		public TA_BEHORIGHET HemtaBehorighet()
		{
			throw new NotImplementedException();
		}

		public string Laskonflikt()
		{
			throw new NotImplementedException();
		}

		public uint AntalIndex()
		{
			return table.AntalIndex();
		}

		/// <summary>
		/// The index is cast to ushort, so in an unchecked context only the low 16 bits reach the
		/// engine and 65537 becomes 1.
		/// </summary>
		public uint NyckelStorlek(uint index)
		{
			return table.NyckelStorlek((ushort) index);
		}

		public uint IndexDjup(uint index)
		{
			return table.IndexDjup((ushort) index);
		}

		public unsafe string IndexNamn(uint index)
		{
			return new string(table.IndexNamn((ushort) index));
		}

		public uint IndexKonv(uint index, uint i)
		{
			return table.IndexKonv((ushort) index, (ushort) i);
		}

		public uint IndexFelt(uint index, uint i)
		{
			return table.IndexFelt((ushort) index, (ushort) i);
		}

		public bool IndexUnikt(uint index)
		{
			return ByteToBool(table.IndexUnikt((ushort) index));
		}

		public uint AntalFelt()
		{
			return table.AntalFelt();
		}

		public unsafe string FeltNamn(uint felt)
		{
			return new string(table.FeltNamn((ushort) felt));
		}

		public ushort FeltNummer(string feltNamn)
		{
			return table.FeltNummer(feltNamn);
		}

		public uint FeltLengd(uint felt)
		{
			return table.FeltLengd((ushort) felt);
		}

		public int FeltTyp(ushort felt)
		{
			return table.FeltTyp(felt);
		}

		public bool FeltEjNull(uint felt)
		{
			return ByteToBool(table.FeltEjNull((ushort) felt));
		}

		/// <summary>
		/// Returns the engine status cast to TA_STATUS.
		/// </summary>
		public TA_STATUS LasTab(TA_LASTYP lastyp)
		{
			return (TA_STATUS) table.LasTab((ushort) lastyp);
		}

		public void StartaEnsamrett()
		{
			table.StartaEnsamrett();
		}

		public TA_STATUS LasPost(TA_LASTYP lastyp)
		{
			return (TA_STATUS) table.LasPost((ushort) lastyp);
		}

		public TA_STATUS LasUppTab()
		{
			return (TA_STATUS) table.LasUppTab();
		}

		public TA_STATUS AvbrytTrans()
		{
			return (TA_STATUS) table.AvbrytTrans();
		}

		public void AvslutaEnsamrett()
		{
			table.AvslutaEnsamrett();
		}

		public TA_STATUS LasUppPost()
		{
			return (TA_STATUS) table.LasUppPost();
		}

		public TA_STATUS LasNyPost()
		{
			return (TA_STATUS) table.LasNyPost();
		}

		public TA_STATUS LasUppNyPost()
		{
			return (TA_STATUS) table.LasUppNyPost();
		}

		public void Autolas()
		{
			table.Autolas();
		}

		public TA_STATUS AutolasUtanFelkoll()
		{
			return (TA_STATUS) table.AutolasUtanFelkoll();
		}

		public void AvslutaAutolas()
		{
			table.AvslutaAutolas();
		}

		public long HemtaTimestamp()
		{
			return table.HemtaTimestamp();
		}

		/// <summary>
		/// Calls the engine's LoadImageA under the shared lock.
		/// </summary>
		public void LoadImage()
		{
			lock (FendafenLock)
			{
				table.LoadImageA();
			}
		}

		public void ReleaseImage()
		{
			lock (FendafenLock)
			{
				table.ReleaseImage();
			}
		}

		public void StartaEnsamrettFanemej()
		{
			throw new NotImplementedException();
		}

		public void AvslutaEnsamrettFanemej()
		{
			throw new NotImplementedException();
		}

		public uint HemtaUnikPostreferens()
		{
			return table.HemtaUnikPostreferens();
		}

		/// <summary>
		/// Returns no status, so CurrentRecord is always reloaded after the move, unlike the search
		/// methods.
		/// </summary>
		public void GaTillUnikPostreferens(uint pos)
		{
			table.GaTillUnikPostreferens(pos);
			_getCurrentRecord();
		}

		public int HemtaChecksum(ushort felt)
		{
			return table.HemtaChecksum(felt);
		}

		#endregion

		/// <summary>
		/// Engine flags are bytes: any nonzero value, such as 1 or 255, counts as true.
		/// </summary>
		public bool ByteToBool(byte b)
		{
			return b != 0;
		}
	}
}
