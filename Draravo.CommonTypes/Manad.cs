using System;
using System.Collections.Generic;
using System.Globalization;

namespace Draravo.CommonTypes
{
	/// <summary>
	/// Stores a month as (year - 1900) * 100 + month, e.g. March 2021 is 12103.
	/// </summary>
	[Serializable]
	public class Manad : IEquatable<Manad>
	{
		private readonly int _manad;

		// Konstruktorer

		public Manad()
		{
			_manad = 0;
		}

		public Manad(int manad)
		{
			_manad = manad;
		}

		public Manad(DateTime date)
		{
			_manad = ((date.Year - 1900) * 100) + date.Month;
		}

		public Manad(
			// Skriv i formatet yyMM eller yymmdd.
			string datestr)
		{
			// Only four or six characters are accepted; any day digits are ignored.
			if (datestr == null || datestr.Length != 4 && datestr.Length != 6)
				throw new Exception("Felaktig datumsträng");

			var y = int.Parse(datestr.Substring(0, 2));
			var m = int.Parse(datestr.Substring(2, 2));
			// Two-digit years above 50 are taken as 1900s, otherwise 2000s: "5102" is February
			// 1951, "5002" February 2050.
			if (y > 50)
				y = y + 1900;
			else
				y = y + 2000;

			_manad = ((y - 1900) * 100) + m;
		}


		/// <summary>
		/// Returnerar månadens startdatum.
		/// </summary>
		public DateTime StartDatum
		{
			get { return new DateTime(Ar, ManadsNr, 1); }
		}


		/// <summary>
		/// Returnerar månadens slutdatum.
		/// </summary>
		public DateTime SlutDatum
		{
			// The last day is found as the day before the next month starts, which handles leap
			// years.
			get { return Nesta.StartDatum.AddDays(-1); }
		}

		/// <summary>
		/// Returnera true om datum inkluderas i denna månads datumintervall.
		/// </summary>
		public bool Contains(DateTime date)
		{
			if (date < StartDatum)
				return false;
			if (date > SlutDatum)
				return false;
			return true;
		}

		/// <summary>
		/// Antal dagar i månaden
		/// </summary>
		public int NumberOfDays => (SlutDatum - StartDatum).Days + 1;

		public IEnumerable<DateTime> Dates
		{
			get
			{
				var date = StartDatum;
				while (date <= SlutDatum)
				{
					yield return date;
					date = date.AddDays(1);
				}
			}
		}

		/// <summary>
		/// Returnerar nästa månads period.
		/// </summary>
		public Manad Nesta
		{
			get
			{
				var manad = _manad;
				manad++;
				// Rolling from month 12 gives 13; this moves to month 1 of the next year, e.g.
				// 12112 to 12201.
				if ((manad % 100) == 13)
					manad = manad - 13 + 100 + 1;
				return new Manad(manad);
			}
		}


		/// <summary>
		/// Returnerar föregående månads period.
		/// </summary>
		public Manad Foregaende
		{
			get
			{
				var manad = _manad;
				manad--;
				// Month 0 after decrementing means December of the previous year, e.g. 12101 to
				// 12012.
				if ((manad % 100) == 0)
					manad = manad - 100 + 12;
				return new Manad(manad);
			}
		}


		/// <summary>
		/// Returnerar samma månad föregående år.
		/// </summary>
		public Manad ForegaendeAr
		{
			get
			{
				var manad = _manad;
				manad = manad - 100;
				return new Manad(manad);
			}
		}


		/// <summary>
		/// Returnerar månadsvariabeln som en int.
		/// </summary>
		public int ToInt()
		{
			return _manad;
		}


		/// <summary>
		/// Returnerar månadsvariabeln som en sträng i formen yyMM (Som man lagrar i databasen.)
		/// </summary>
		public override string ToString()
		{
			return StartDatum.ToString("yyMM");
		}


		public string TillLangStrang()
		{
			return $"{ManadsNamn} {Ar}";
		}


		/// <summary>
		/// Returnerar året.
		/// </summary>
		public int Ar
		{
			get
			{
				// Detta funkar för är mellan 1900 och 3000.
				return 1900 + (_manad / 100);
			}
		}


		/// <summary>
		/// Returnerar månaden.
		/// </summary>
		public int ManadsNr
		{
			get { return _manad % 100; }
		}


		/// <summary>
		/// Returnerar månadens namn med inledande små bokstaver.
		/// </summary>
		public string ManadsNamn
		{
			get
			{
				switch (ManadsNr)
				{
					case 1: return "januari";
					case 2: return "februari";
					case 3: return "mars";
					case 4: return "april";
					case 5: return "maj";
					case 6: return "juni";
					case 7: return "juli";
					case 8: return "augusti";
					case 9: return "september";
					case 10: return "oktober";
					case 11: return "november";
					case 12: return "december";
					// Only months 1–12 have names; the parameterless constructor gives 0, which
					// shows "?".
					default: return "?";
				}
			}
		}


		/// <summary>
		/// Returnerar månadens namn med inledande stor bokstav.
		/// </summary>
		public string ManadsNamnMedInledandeVersal
		{
			get { return ManadsNamn.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture) + ManadsNamn.Substring(1); }
		}


		/// <summary>
		/// Returnerar månadens namn som är förkortat och med inledande små bokstaver.
		/// </summary>
		public string ManadsNamnKort
		{
			get
			{
				switch (ManadsNr)
				{
					case 1: return "jan";
					case 2: return "feb";
					case 3: return "mar";
					case 4: return "apr";
					case 5: return "maj";
					case 6: return "jun";
					case 7: return "jul";
					case 8: return "aug";
					case 9: return "sep";
					case 10: return "okt";
					case 11: return "nov";
					case 12: return "dec";
					default: return "?";
				}
			}
		}


		/// <summary>
		/// Returnerar månadens namn som är förkortat och med inledande stor bokstav.
		/// </summary>
		public string ManadsNamnKortMedInledandeVersal
		{
			get { return ManadsNamnKort.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture) + ManadsNamnKort.Substring(1); }
		}

		public override bool Equals(Object obj)
		{
			if (obj == null)
				return false;

			var p = obj as Manad;
			if ((object)p == null)
				return false;

			return _manad == p._manad;
		}

		public bool Equals(Manad m)
		{
			if (ReferenceEquals(m, null))
				return false;

			return _manad == m._manad;
		}

		public override int GetHashCode()
		{
			return _manad;
		}

		public static bool operator ==(Manad a, Manad b)
		{
			if (ReferenceEquals(a, b))
				return true;

			if ((object)a == null || (object)b == null)
				return false;

			return a._manad == b._manad;
		}

		public static bool operator !=(Manad a, Manad b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Ordering works because the year part outweighs the month part in the stored number;
		/// these operators throw on null.
		/// </summary>
		public static bool operator <(Manad a, Manad b)
		{
			return a._manad < b._manad;
		}

		public static bool operator >(Manad a, Manad b)
		{
			return a._manad > b._manad;
		}

		public static bool operator >=(Manad a, Manad b)
		{
			return a._manad >= b._manad;
		}

		public static bool operator <=(Manad a, Manad b)
		{
			return a._manad <= b._manad;
		}
	}
}
