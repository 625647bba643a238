/*
 * Maps one Ver row, keyed by DbId, Rekar, Serie and Vernr, holding Datum, Text, an Omslutn amount,
 * Bokford and Sign, plus collections of SuperKONTER and Arkivfil and its Lagringsnyckel. Key()
 * wraps the three non-DbId key values in a new RSV.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

using FendafenInterface;

namespace FendafenDatabase
{
	[Table("Ver")]
	[DebuggerDisplay("{Rekar}:{Serie}:{Vernr}")]
	public partial class VER:
		IEfExtension<RSV>, IDefaultSetter, ISkyddadDbId
	{
		/// <summary>
		/// Konter starts as an empty HashSet, so a new object can add to it at once; Arkivfiler is
		/// not set here and stays null until assigned or loaded.
		/// </summary>
		public VER ()
		{
			Konter = new HashSet<SuperKONTER> ();
		}

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults ();
		}

		[Key, Column(Order = 1), FendafenTransferIgnore, DatabaseGenerated(DatabaseGeneratedOption.None)]
		public Int32 DbId {get; set;}

		[Key, Column(Order = 2), Period]
		public Int32 Rekar {get; set;}

		[Key, Column(Order = 3)]
		public Int32 Serie {get; set;}

		[Key, Column(Order = 4)]
		public Int32 Vernr {get; set;}

		public DateTime Datum {get; set;}

		public String Text {get; set;}

		public Decimal Omslutn {get; set;}

		public DateTime Bokford {get; set;}

		public String Sign {get; set;}

		[FendafenTransferIgnore]
		public string DebuggerDisplay
		{
			get { return String.Format("{0}:{1}:{2}", Rekar, Serie, Vernr); }
		}



		public virtual ICollection<SuperKONTER> Konter {get; set;}

        public virtual ICollection<Arkivfil> Arkivfiler {get; set;}

        [ForeignKey("DbId")]
        public virtual Lagringsnyckel Nyckel { get; set; }

        #region ConstructorGenerator

        public RSV Key()
        {
            return new RSV(this.Rekar, this.Serie,this.Vernr);
        }

        #endregion
    }
}
