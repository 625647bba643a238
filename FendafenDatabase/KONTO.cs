/*
 * Maps one row of the Konto table for Entity Framework, keyed by the pair DbId and Kontonr1, so
 * one account number can occur once per DbId. Key() returns Kontonr1 alone, so comparisons made
 * through it ignore DbId. The constructor sets up Konter and NK before any stored values are read.
 * IsResultatkonto is worked out from Typ on each read and is never stored.
 */
using FendafenInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace FendafenDatabase
{
    [Serializable, Table("Konto"), DebuggerDisplay("{Kontonr1} - {Namn}")]
    public class KONTO : FendafenDatabase.IEfExtension<string>, FendafenInterface.IDefaultSetter, ISkyddadDbId
    {
        /// <summary>
        /// Konter starts as an empty set, so a new instance can take members at once without a null
        /// check. NK starts as both, and a row loaded by Entity Framework gets that value replaced
        /// by the stored one.
        /// </summary>
        public KONTO()
        {
            this.Konter = new HashSet<SuperKONTER>();
            NK = NORMAL_TRANSACTION.both;
        }
        public void SetDefaults()
        {
            
        }

        /// <summary>
        /// DatabaseGeneratedOption.None means the database never fills DbId. The caller must assign
        /// it before saving, and it leads the composite key.
        /// </summary>
        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None), FendafenTransferIgnore]
        public int DbId { get; set; }

        [Key, Column(Order = 2)]
        public string Kontonr1 { get; set; }
        public string Namn { get; set; }
        public TYPE Typ { get; set; }
        public NORMAL_TRANSACTION NK { get; set; }
        public int Momsrad { get; set; }
        public CHECK REkoll { get; set; }
        public string AutoKst { get; set; }
        public string Forteckn { get; set; }
        public string Motkonto { get; set; }
        public string Ikonto1 { get; set; }
        public string Ikonto2 { get; set; }
        public string Kontonr2 { get; set; }
        public bool? Vilbort { get; set; }
        public string AutoProj { get; set; }
        public CHECK? Momskoll { get; set; }
        public QUANTITY_CHECK? Kvantkoll { get; set; }
        public int? Kdec { get; set; }
        public string Enhet { get; set; }
        public string Vgrupp { get; set; }
        public NORMAL_BALANCE? Normsaldo { get; set; }
        public bool? NKkont { get; set; }
        public int? Textref { get; set; }
        public string Kontonr0 { get; set; }
        public bool AvdragFoU { get; set; }
        public bool Sjuklon { get; set; }

        [FendafenTransferIgnore]
        public FORT_TYP_ENUM? Ftyp { get; set; }
        [FendafenTransferIgnore]
        public string HuvudKonto { get; set; }
        [FendafenTransferIgnore]
        public string PlaceringD { get; set; }
        [FendafenTransferIgnore]
        public string PlaceringK { get; set; }
        [FendafenTransferIgnore]
        public bool IsResultatkonto
        {
            // Example: Typ income gives true, and so does cost. Every other TYPE value gives
            // false.
            get { return Typ == TYPE.income || Typ == TYPE.cost; }
        }
       
        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        public virtual ICollection<SuperKONTER> Konter { get; set; }
        /// <summary>
        /// The link is resolved through the pair DbId and Forteckn, so the linked FORTECKN row must
        /// share this account's DbId.
        /// </summary>
        [ForeignKey("DbId, Forteckn")]
        public virtual FORTECKN FortecknO { get; set; }

        public string Key()
        {
            return Kontonr1;
        }
    }
}
