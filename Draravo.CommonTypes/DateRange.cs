using System;
using System.Collections.Generic;

namespace Draravo.CommonTypes
{
	/// <summary>
	/// Klass för en tidsperiod. Möjligen att ersätta Period med denna (som begränsas till hela månader).
	/// </summary>
	public class DateRange
	{
		private DateTime _datumStart;
		private DateTime _datumSlut;

		public DateTime Start
		{
			get { return _datumStart; }
			set { _datumStart = value; }
		}

		public DateTime Slut
		{
			get { return _datumSlut; }
			set { _datumSlut = value; }
		}


		/// <summary>
		/// Funktionen kollar om ett datum ligger inom datumintervallet.
		/// </summary>
		public bool Omfattar(DateTime date)
		{
			// Both ends are inclusive, and the time of day counts: a Slut at midnight excludes
			// later times that day.
			return (date >= _datumStart && date <= _datumSlut);
		}


		/// <summary>
		/// Utökar tidsintervallet till att omfatta datumet om det inte redan gör det.
		/// </summary>
		/// <param name="date">Datum som intervallet ska utökas till att omfatta</param>
		public void UtokaMed(DateTime date)
		{
			// Two separate checks, so a date outside either end widens only that end.
			if (date < _datumStart)
				_datumStart = date;
			if (date > _datumSlut)
				_datumSlut = date;
		}


		/// <summary>
		/// Returnerar true om perioden enbart är ett datum, dvs. Datum_start = datum_slut.
		/// </summary>
		public bool ÄrEttEnskiltDatum
		{
			get { return _datumStart == _datumSlut; }
		}


		/// <summary>
		/// Returnerar true om perioden ÄR en hel månad eller flera sammanhängande hela månader.
		/// </summary>
		public bool ÄrHelMånadEllerHelaMånader
		{
			get
			{
				// True when the start is the first of a month and the end is the last of its
				// month, e.g. 2020-01-01 to 2020-03-31.
				if (_datumStart.Day == 1)
					if (_datumSlut.AddDays(1).Month != _datumSlut.Month)
						return true;
				return false;
			}
		}


		/// <summary>
		/// Returnerar true om perioden enbart omfattar en enda hel månad.
		/// </summary>
		public bool ÄrEnEnskildHelMånad
		{
			get
			{
				// Year is compared as well so that January one year to January the next is not
				// taken as a single month.
				return (ÄrHelMånadEllerHelaMånader && _datumStart.Year == _datumSlut.Year && _datumStart.Month == _datumSlut.Month);
			}
		}

		/// <summary>
		/// Returnerar true om perioden omfattar flera hela månader.
		/// </summary>
		public bool ÄrFleraHelaMånader
		{
			get
			{
				return ÄrHelMånadEllerHelaMånader && !ÄrEnEnskildHelMånad;
			}
		}


		/// <summary>
		/// Returnerar datumintervallet (eller det enskilda datumet) som en sträng på formen yyMMdd–yyMMdd (yyMMdd).
		/// </summary>
		public override string ToString()
		{
			// En dash, not a hyphen; Interval's parser accepts both when reading such strings
			// back.
			var tecken = "–";

			// Whole-month checks come before the single-date check, so a one-day range prints as
			// yyMMdd only when it is not a full month.
			if (ÄrEnEnskildHelMånad)
				return $"{_datumStart:yyMM}";

			if (ÄrFleraHelaMånader)
				return $"{_datumStart:yyMM}{tecken}{_datumSlut:yyMM}";

			if (ÄrEttEnskiltDatum)
				return $"{_datumStart:yyMMdd}";

			return $"{_datumStart:yyMMdd}{tecken}{_datumSlut:yyMMdd}";
		}


		/// <summary>
		/// Returnerar månadsnamnet för en enskild hel månad med inledande små bokstaver.
		/// För andra perioder görs datumintervallet enligt ovan till en sträng som returneras.
		/// </summary>
		public string ManadsNamnOmHelEnskildManadAnnarsToString
		{
			get
			{
				if (!ÄrEnEnskildHelMånad)
					return ToString();
				return new Manad(_datumStart).ManadsNamn;
			}
		}


		/// <summary>
		/// Returnerar månadsnamnet för en enskild hel månad med inledande stor bokstav.
		/// För andra perioder görs datumintervallet enligt ovan till en sträng som returneras.
		/// </summary>
		public string ManadsNamnMedInledandeVersalOmHelEnskildManadAnnarsToString
		{
			get
			{
				if (!ÄrEnEnskildHelMånad)
					return ToString();
				return new Manad(_datumStart).ManadsNamnMedInledandeVersal;
			}
		}


		/// <summary>
		/// Returnerar månadsnamnet kort för en enskild hel månad med inledande små bokstaver.
		/// För andra perioder görs datumintervallet enligt ovan till en sträng som returneras.
		/// </summary>
		public string ManadsNamnKortOmHelEnskildManadAnnarsToString
		{
			get
			{
				if (!ÄrEnEnskildHelMånad)
					return ToString();
				return new Manad(_datumStart).ManadsNamnKort;
			}
		}


		/// <summary>
		/// Returnerar månadsnamnet kort för en enskild hel månad med inledande stor bokstav.
		/// För andra perioder görs datumintervallet enligt ovan till en sträng som returneras.
		/// </summary>
		public string ManadsNamnKortMedInledandeVersalOmHelEnskildManadAnnarsToString
		{
			get
			{
				if (!ÄrEnEnskildHelMånad)
					return ToString();
				return new Manad(_datumStart).ManadsNamnKortMedInledandeVersal;
			}
		}


		/// <summary>
		/// En datumräknare
		/// </summary>
		public IEnumerable<DateTime> Days
		{
			get
			{
				var dag = _datumStart;
				// Yields nothing when Start is later than Slut.
				while (dag <= _datumSlut)
				{
					yield return dag;
					dag = dag.AddDays(1);
				}
			}
		}

		/// <summary>
		/// Periodens förgående år
		/// </summary>
		public DateRange ForegaendeAr
		{
			// AddYears clamps 29 February to 28 February in the previous year.
			get { return new DateRange(_datumStart.AddYears(-1), _datumSlut.AddYears(-1)); }
		}

		// Konstruktorer

		public DateRange(Manad manad)
		{
			if (manad == null)
				throw new ArgumentNullException(nameof(manad));
			_datumStart = manad.StartDatum;
			_datumSlut = manad.SlutDatum;
		}

		public DateRange(Manad start, Manad slut)
		{
			if (start == null)
				throw new ArgumentNullException(nameof(start));
			if (slut == null)
				throw new ArgumentNullException(nameof(slut));
			_datumStart = start.StartDatum;
			_datumSlut = slut.SlutDatum;
		}

		public DateRange(DateTime start, DateTime slut)
		{
			_datumStart = start;
			_datumSlut = slut;
		}

		public DateRange(DateRange other)
		{
			if (other == null)
				throw new ArgumentNullException(nameof(other));
			_datumStart = other.Start;
			_datumSlut = other.Slut;
		}
	}
}
