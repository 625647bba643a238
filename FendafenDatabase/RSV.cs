/*
 * Holds the Rekar, Serie and Vernr triple that the VER searches pass, with equality over all three
 * numbers and an order by Rekar, then Serie, then Vernr. MakeRSVR adds a row number to make an
 * RSVR.
 */
using System;
using System.Diagnostics;

namespace FendafenDatabase
{
    [DebuggerDisplay("{Serie}:{Vernr}")]
    public class RSV : IEquatable<RSV>, IComparable<RSV>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Vernr { get; set; }

        public RSV(int rekar, int serie, int vernr)
        {
            Rekar = rekar;
            Serie = serie;
            Vernr = vernr;
        }

        /// <summary>
        /// Copies the three numbers, so later changes to the copy leave other unchanged.
        /// </summary>
        public RSV(RSV other)
        {
            Rekar = other.Rekar;
            Serie = other.Serie;
            Vernr = other.Vernr;
        }
        
        public override int GetHashCode()
        {
            // The properties are settable, so a value changed after being stored in a hash-based
            // collection gets a different hash.
            return Rekar.GetHashCode() ^ Serie.GetHashCode() ^ Vernr.GetHashCode();
        }

        public bool Equals(RSV other)
        {
            if (Rekar.Equals(other.Rekar))
                if (Serie.Equals(other.Serie))
                    return Vernr.Equals(other.Vernr);

            return false;
        }


        /// <summary>
        /// For example (1, 2, 9) sorts before (1, 3, 0), because Serie decides the order before
        /// Vernr is compared.
        /// </summary>
        public int CompareTo(RSV other)
        {
            if (Rekar > other.Rekar) return 1;
            if (Rekar < other.Rekar) return -1;
            if (Serie > other.Serie) return 1;
            if (Serie < other.Serie) return -1;
            if (Vernr > other.Vernr) return 1;
            if (Vernr < other.Vernr) return -1;

            return 0;
        }

        public RSVR MakeRSVR(int radnr = 0)
        {
            return new RSVR(Rekar, Serie, Vernr, radnr);
        }
    }
}
