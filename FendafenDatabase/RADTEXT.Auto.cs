/*
 * Maps one Radtext row: Text and Text_OEM strings and a RADTEXTTYP_ENUM type, addressed by Rekar,
 * Serie, Vernr, Radnr and Textradnr under a DbId. Its Key() is a colon-joined string of those five
 * numbers rather than a key class, so rows are told apart by string equality.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Radtext")]
	[DebuggerDisplay("{Rekar}:{Serie}:{Vernr}:{Radnr}:{Textradnr}")]
	public partial class RADTEXT:
		IEfExtension<System.String>, IDefaultSetter, ISkyddadDbId
	{

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults();
		}

		
		[Key] 
		[Column(Order=1)] 
		[FendafenTransferIgnore] 
		[DatabaseGenerated(DatabaseGeneratedOption.None)] 
		public Int32 DbId { get; set; } 
		
		[Key] 
		[Column(Order=2)] 
		[Period()]
		public System.Int32 Rekar { get; set; } 
		
		[Key] 
		[Column(Order=3)] 
		public System.Int32 Serie { get; set; } 
		
		[Key] 
		[Column(Order=4)] 
		public System.Int32 Vernr { get; set; } 
		
		[Key] 
		[Column(Order=5)] 
		public System.Int32 Radnr { get; set; } 
		
		[Key] 
		[Column(Order=6)] 
		public System.Int32 Textradnr { get; set; } 
		
		public System.String Text { get; set; } 
		
		public System.String Text_OEM { get; set; } 
		
		public RADTEXTTYP_ENUM Texttyp { get; set; } 

		#region Denormalisera / Ändra felaktig data

		[FendafenTransferIgnore()]
		public string DebuggerDisplay
		{
		    get { return String.Format("{0}:{1}:{2}:{3}:{4}", Rekar, Serie, Vernr, Radnr, Textradnr); }
		}

		/// <summary>
		/// Reuses the DebuggerDisplay text; for example, Rekar 5, Serie 1, Vernr 42, Radnr 3 and
		/// Textradnr 0 give "5:1:42:3:0".
		/// </summary>
		public string Key() {
			return DebuggerDisplay;
		}

		#endregion


		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

	}
}
