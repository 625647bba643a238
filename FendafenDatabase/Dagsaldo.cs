/*
 * DAGSALDO maps a row of the Dagsaldo table that holds one Saldo per Kontonr and Datum under a
 * DbId, and these three columns form its key. Key() copies Kontonr and Datum into a DAGSALDO_Key,
 * which compares and hashes them for use in lookups. Nyckel joins the row to Lagringsnyckel on
 * DbId.
 */
namespace FendafenDatabase
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using FendafenInterface;

    /// <summary>
    /// Database object
    /// </summary>
    [Table("Dagsaldo")]
    [System.Diagnostics.DebuggerDisplay("{Kontonr}/{Datum} {Saldo}")]
    public class DAGSALDO : IEfExtension<DAGSALDO_Key>, IDefaultSetter, ISkyddadDbId
    {
        public DAGSALDO()
        {
        }

        public void SetDefaults()
        {
        }

        [Key]
        [Column(Order = 1)]
        [FendafenTransferIgnore]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        public string Kontonr { get; set; }

        [Key]
        [Column(Order = 3)]
        [Period]
        public DateTime Datum { get; set; }

        public decimal Saldo { get; set; }

        #region Referencing objects

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #endregion

        public override string ToString()
        {
            return $"{Kontonr}/{Datum}: {Saldo}";
        }

        public DAGSALDO_Key Key()
        {
            return new DAGSALDO_Key
            {
                Kontonr = Kontonr,
                Datum = Datum
            };
        }
    }

    public class DAGSALDO_Key : IEquatable<DAGSALDO_Key>
    {
        public string Kontonr { get; set; }
        public DateTime Datum { get; set; }

        public override int GetHashCode()
        {
            // Kontonr must be non-null, since its GetHashCode is called directly.
            return this.Kontonr.GetHashCode() ^ this.Datum.GetHashCode();
        }

        /// <summary>
        /// DateTime.Equals compares ticks, so two keys on the same day with different times of day
        /// are not equal.
        /// </summary>
        public bool Equals(DAGSALDO_Key other)
        {
            if (!this.Kontonr.Equals(other.Kontonr, StringComparison.Ordinal)) return false;
            if (!this.Datum.Equals(other.Datum)) return false;

            return true;
        }

        /// <summary>
        /// The yyMMdd format drops the time of day and the century, so keys that are unequal can
        /// print the same text.
        /// </summary>
        public override string ToString()
        {
            return this.Kontonr + ", " + this.Datum.ToString("yyMMdd");
        }
    }
}
