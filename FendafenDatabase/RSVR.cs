/*
 * Extends the RSV triple with Radnr to name a single row, as the RADTEXT search passes it.
 * Equality covers all four numbers, and the order goes Rekar, Serie, Vernr, then Radnr.
 */
using System;

namespace FendafenDatabase
{
    public class RSVR : IEquatable<RSVR>, IComparable<RSVR>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Vernr { get; set; }
        public int Radnr { get; set; }

        public RSVR(int rekar, int serie, int vernr, int radnr)
        {
            Rekar = rekar;
            Serie = serie;
            Vernr = vernr;
            Radnr = radnr;
        }

        public override int GetHashCode()
        {
            return Rekar.GetHashCode() ^ Serie.GetHashCode() ^ Vernr.GetHashCode() ^ Radnr.GetHashCode();
        }

        public bool Equals(RSVR other)
        {
            if (Rekar.Equals(other.Rekar))
                if (Serie.Equals(other.Serie))
                    if (Vernr.Equals(other.Vernr))
                        return Radnr.Equals(other.Radnr);

            return false;
        }

        /// <summary>
        /// Compares with &gt; and &lt; rather than subtraction, so large or negative values cannot
        /// overflow; for example (1, 2, 5, 0) sorts before (1, 2, 5, 3).
        /// </summary>
        public int CompareTo(RSVR other)
        {
            if (Rekar > other.Rekar) return 1;
            if (Rekar < other.Rekar) return -1;

            if (Serie > other.Serie) return 1;
            if (Serie < other.Serie) return -1;

            if (Vernr > other.Vernr) return 1;
            if (Vernr < other.Vernr) return -1;
            
            if (Radnr > other.Radnr) return 1;
            if (Radnr < other.Radnr) return -1;
            
            return 0;
        }

        /// <summary>
        /// Gives "1:2:5:3" for Rekar 1, Serie 2, Vernr 5 and Radnr 3.
        /// </summary>
        public override string ToString()
        {
            return $"{Rekar}:{Serie}:{Vernr}:{Radnr}";
        }
    }
}
