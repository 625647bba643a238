/*
 * Maps rows of the Akrad table for Entity Framework under a three-part key (DbId, AKnamn, Radnr)
 * and links each row to a Lagringsnyckel through DbId. Key copies only AKnamn and Radnr into an
 * AKRAD_Key, and that key's Equals and GetHashCode let rows be compared and hashed without DbId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using FendafenInterface;

namespace FendafenDatabase
{
    [Table("Akrad")]
    [DebuggerDisplay("{AKnamn}:{Radnr}")]
	public class AKRAD : IEfExtension<AKRAD_Key>, IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        { }

        /// <summary>
        /// The database never generates DbId, so it must be set before insert; it is also the
        /// foreign key behind Nyckel.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        public string AKnamn     { get; set; }

        [Key]
        [Column(Order = 3)]
        public int Radnr        { get; set; }

        public string Kspec     { get; set; }

        public string Kontonr   { get; set; }

        public string Kstnr     { get; set; }

        public string Projnr    { get; set; }

        public decimal? Dbelopp  { get; set; }

        public decimal? Kbelopp  { get; set; }

        public bool? Procent     { get; set; }

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

		/// <summary>
		/// DbId is left out, so two rows that differ only in DbId give equal keys.
		/// </summary>
		public AKRAD_Key Key()
        {
			return new AKRAD_Key { AKnamn = AKnamn, Radnr = Radnr };
        }
    }

	/// <summary>
	/// Equality is ordinal on AKnamn, so "a" and "A" are different keys.
	/// </summary>
	public class AKRAD_Key : IEquatable<AKRAD_Key>
	{
		public string AKnamn { get; set; }

		public int Radnr { get; set; }

		public override int GetHashCode()
		{
			// string.GetHashCode is ordinal, like the test in Equals, so equal keys hash alike;
			// AKnamn must be non-null here and in Equals.
			return AKnamn.GetHashCode() ^ Radnr.GetHashCode();
		}

		public bool Equals(AKRAD_Key other)
		{
			if (!AKnamn.Equals(other.AKnamn, StringComparison.Ordinal))
				return false;
			if (!Radnr.Equals(other.Radnr)) return false;

			return true;
		}
	}
}
