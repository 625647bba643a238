/*
 * DHUVUD maps a row of the Dhuvud table, keyed by DbId, Serie and Doknr; the remaining columns are
 * flat values with no behaviour of their own. Key() turns a row into a DHUVUD_Key whose Rekar is
 * always 0, because the entity has no Rekar column, and DHUVUD_Key provides value equality, an XOR
 * hash and a colon-separated text form. Nyckel joins the row to Lagringsnyckel on DbId, and both
 * the DebuggerDisplay attribute and the DebuggerDisplay property show Serie:Doknr.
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
    [Table("Dhuvud")]
    [System.Diagnostics.DebuggerDisplay("{Serie}:{Doknr}")]
    public class DHUVUD : IEfExtension<DHUVUD_Key>, IDefaultSetter, ISkyddadDbId
    {
        public void SetDefaults()
        {
        }

        /// <summary>
        /// DbId comes first in the composite key and is not generated by the database, so it must
        /// be set before the row is inserted.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [FendafenTransferIgnore]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int DbId { get; set; }

        [Key]
        [Column(Order = 2)]
        public int Serie { get; set; }

        [Key]
        [Column(Order = 3)]
        public int Doknr { get; set; }

        /// <summary>
        /// Dokdat, like the other non-nullable value-type properties, maps to a required column; a
        /// new object keeps DateTime.MinValue here until it is assigned, since SetDefaults sets
        /// nothing.
        /// </summary>
        public DateTime Dokdat { get; set; }
        public string Kundnr { get; set; }
        public int Typ { get; set; }
        public int Undertyp { get; set; }
        public bool Utskriven { get; set; }
        public string Orgnr { get; set; }
        public string Momsnr { get; set; }
        public string Refpers { get; set; }
        public string Adress1 { get; set; }
        public string Adress2 { get; set; }
        public string Adress3 { get; set; }
        public string Adress4 { get; set; }
        public string Adress5 { get; set; }
        public string Efaktura { get; set; }
        public bool Levadrsamma { get; set; }
        public string Ladress1 { get; set; }
        public string Ladress2 { get; set; }
        public string Ladress3 { get; set; }
        public string Ladress4 { get; set; }
        public string Ladress5 { get; set; }
        public string Varref { get; set; }
        public DateTime? Orderdat { get; set; }
        public DateTime? Levdat { get; set; }
        public string Vartordernr { get; set; }
        public string Ertordernr { get; set; }
        public string Fsdnr { get; set; }
        public int? RefDoknr { get; set; }
        public string Sprak { get; set; }
        public int? Kredittid { get; set; }
        public DateTime? RegNetdat { get; set; }
        public string Levvillk { get; set; }
        public string Levsett { get; set; }

        /// <summary>
        /// These decimals are not nullable, so unset amounts are stored as 0, not null.
        /// </summary>
        public decimal Sumexmoms { get; set; }
        public decimal Momsunderlag0 { get; set; }
        public decimal Momsunderlag1 { get; set; }
        public decimal Momsunderlag2 { get; set; }
        public decimal Momsunderlag3 { get; set; }
        public decimal Momsbel1 { get; set; }
        public decimal Momsbel2 { get; set; }
        public decimal Momsbel3 { get; set; }
        public decimal Momssats1 { get; set; }
        public decimal Momssats2 { get; set; }
        public decimal Momssats3 { get; set; }
        public decimal Avrundning { get; set; }
        public decimal Vfaktbel { get; set; }
        public string Valutakod { get; set; }
        public decimal Vkurs { get; set; }

        /// <summary>
        /// The R-prefixed amounts repeat the names of Sumexmoms through Momsbel3; nothing in this
        /// class keeps the two groups in step.
        /// </summary>
        public decimal RSumexmoms { get; set; }
        public decimal RMomsunderlag0 { get; set; }
        public decimal RMomsunderlag1 { get; set; }
        public decimal RMomsunderlag2 { get; set; }
        public decimal RMomsunderlag3 { get; set; }
        public decimal RMomsbel1 { get; set; }
        public decimal RMomsbel2 { get; set; }
        public decimal RMomsbel3 { get; set; }

        public bool OsynlArtnr { get; set; }
        public bool Sammamoms { get; set; }
        public bool Ingenrab { get; set; }
        /// <summary>
        /// Kvittad and InneharFsedel are nullable, unlike the other flags, so they can hold null as
        /// well as true and false.
        /// </summary>
        public bool? Kvittad { get; set; }
        public bool SkrivHuvud { get; set; }
        public bool SkrivFot { get; set; }
        public string AvsOrgnr { get; set; }
        public bool? InneharFsedel { get; set; }
        public string Sate { get; set; }
        public string AvsMomsnr { get; set; }
        public string Dokavs { get; set; }
        public string AvsAdress1 { get; set; }
        public string AvsAdress2 { get; set; }
        public string AvsAdress3 { get; set; }
        public string AvsAdress4 { get; set; }
        public string Telefon { get; set; }
        public string Telefax { get; set; }
        public string Epost { get; set; }
        public string Webbadress { get; set; }
        public string Halsning1 { get; set; }
        public string Halsning2 { get; set; }
        public string Disclaimer1 { get; set; }
        public string Disclaimer2 { get; set; }
        public string Disclaimer3 { get; set; }
        public string Postgiro { get; set; }
        public string Bankgiro { get; set; }
        public string BIC { get; set; }
        public string IBAN { get; set; }

        #region Referencing objects

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #endregion

        [FendafenTransferIgnore]
        public string DebuggerDisplay => $"{Serie}:{Doknr}";

        public DHUVUD_Key Key()
        {
            // Rekar is fixed at 0, so keys from two DHUVUD rows are equal exactly when Serie and
            // Doknr match; DbId is left out, so rows under different DbId values can yield equal
            // keys.
            return new DHUVUD_Key
            {
                Rekar = 0,
                Serie = this.Serie,
                Doknr = this.Doknr
            };
        }
    }

    /// <summary>
    /// Database object key class
    /// </summary>
    public class DHUVUD_Key : IEquatable<DHUVUD_Key>
    {
        public int Rekar { get; set; }
        public int Serie { get; set; }
        public int Doknr { get; set; }

        /// <summary>
        /// For Serie 1 and Doknr 5 the hash is 0^1^5 = 4 and ToString gives "0:1:5"; Serie 5 with
        /// Doknr 1 also hashes to 4, so Equals must separate them.
        /// </summary>
        public override int GetHashCode()
        {
            return
                this.Rekar.GetHashCode() ^
                this.Serie.GetHashCode() ^
                this.Doknr.GetHashCode();
        }

        /// <summary>
        /// other must not be null; Rekar is compared too, so a key built elsewhere with a nonzero
        /// Rekar never equals one from DHUVUD.Key().
        /// </summary>
        public bool Equals(DHUVUD_Key other)
        {
            if (!this.Rekar.Equals(other.Rekar)) return false;
            if (!this.Serie.Equals(other.Serie)) return false;
            if (!this.Doknr.Equals(other.Doknr)) return false;
            return true;
        }

        public override string ToString()
        {
            return $"{Rekar}:{Serie}:{Doknr}";
        }
    }
}
