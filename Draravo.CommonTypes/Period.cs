/*
 * Holds a month range as start and end Manad values, inclusive at both ends, with a containment
 * test, growth by single months, a month enumerator and display strings. The parameterless
 * constructor leaves both ends null. UtokaMed fills them on its first call, and that call must
 * come before anything reads the bounds. Date bounds run from the start month's first day to the
 * end month's last day.
 */
using System;
using System.Collections.Generic;

namespace Draravo.CommonTypes
{
	public class Period
	{
		private Manad _manadStart;
		private Manad _manadSlut;

		public Manad Start => _manadStart;

		public Manad Slut => _manadSlut;

		public DateTime StartDatum => _manadStart.StartDatum;

		public DateTime SlutDatum => _manadSlut.SlutDatum;

		/// <summary>
		/// Funktionen testar om månaden i fråga ligger inom intervallet.
		/// </summary>
		/// <param name="manad">Månaden att testa</param>
		/// <returns>Sant om månaden ingår i intervallet.</returns>
		public bool Omfattar(Manad manad)
		{
			// Compares Manad's year-month integers, so month 2403 lies within 2401–2412.
			return (manad >= _manadStart && manad <= _manadSlut);
		}

		/// <summary>
		/// Utökar perioden med den angivna månaden
		/// </summary>
		/// <param name="manad">Månaden som ska läggas in i perioden</param>
		public void UtokaMed(Manad manad)
		{
			// The first call sets both ends to manad, so the later comparisons do nothing. Later
			// calls only widen the range.
			if (_manadStart == null)
				_manadStart = manad;
			if (_manadSlut == null)
				_manadSlut = manad;
			if (manad < _manadStart)
				_manadStart = manad;
			if (manad > _manadSlut)
				_manadSlut = manad;
		}


		public override string ToString()
		{
			// Manad's != compares values, not references. Output is "2401–2403", or "2401" for a
			// single month.
			if (_manadStart != _manadSlut)
				return
					$"{_manadStart}–{_manadSlut}";
			return _manadStart.ToString();
		}

		public string ManadsNamnOmEnskildManadAnnarsToString
		{
			get
			{
				// A single month gives its name, such as "januari"; a range falls back to
				// ToString.
				if (_manadStart != _manadSlut)
					return ToString();
				return _manadStart.ManadsNamn;
			}
		}

		public string ManadsNamnMedInledandeVersalOmEnskildManadAnnarsToString
		{
			get
			{
				if (_manadStart != _manadSlut)
					return ToString();
				return _manadStart.ManadsNamnMedInledandeVersal;
			}
		}

		public string ManadsNamnKortOmEnskildManadAnnarsToString
		{
			get
			{
				if (_manadStart != _manadSlut)
					return ToString();
				return _manadStart.ManadsNamnKort;
			}
		}

		public string ManadsNamnKortMedInledandeVersalOmEnskildManadAnnarsToString
		{
			get
			{
				if (_manadStart != _manadSlut)
					return ToString();
				return _manadStart.ManadsNamnKortMedInledandeVersal;
			}
		}

		/// <summary>
		/// En månadsräknare
		/// </summary>
		public IEnumerable<Manad> Months
		{
			get
			{
				{
					var manad = _manadStart;
					// Advances through Nesta, which rolls past December into January of the next
					// year. A start later than the end yields nothing.
					while (manad <= _manadSlut)
					{
						yield return manad;
						manad = manad.Nesta;
					}
				}
			}
		}


		/// <summary>
		/// Periodens förgående år
		/// </summary>
		public Period ForegaendeAr
		{
			// Shifts both ends back one year.
			get { return new Period(_manadStart.ForegaendeAr, _manadSlut.ForegaendeAr); }
		}

		// Konstruktorer

		public Period()
		{
			_manadStart = null;
			_manadSlut = null;
		}

		public Period(Manad manad)
		{
			_manadStart = manad;
			_manadSlut = manad;
		}

		public Period(Manad start, Manad slut)
		{
			_manadStart = start;
			_manadSlut = slut;
		}

		public Period(DateTime start, DateTime slut)
		{
			// Only year and month are kept, so 2024-01-15 to 2024-03-10 becomes January–March.
			_manadStart = new Manad(start);
			_manadSlut = new Manad(slut);
		}
	}
}
